/*
 * Enumerates order origins, each carrying a display label in a Description attribute that
 * reflection can read; OrderCheck's label equals its name.
 */
using System.ComponentModel;

namespace BelvoVia.Enums
{
    public enum OriginType
    {
        [Description("Cupom")]
        Coupon,
        [Description("Mesa")]
        Table,
        [Description("OrderCheck")]
        OrderCheck,
        [Description("Pedido Pos")]
        PosOrder
    }
}
