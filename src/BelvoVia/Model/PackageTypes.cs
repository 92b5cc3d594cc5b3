/*
 * Enumerates order package sources; Delivery, value zero, is the default.
 */
namespace BelvoVia.Model
{
    public enum PackageTypes
    {
        Delivery,
        Garcom,
        Goomer,
        Menu,
        OrderCheck,
        Pos
    }
}
