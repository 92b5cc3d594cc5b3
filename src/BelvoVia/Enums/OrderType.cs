/*
 * Enumerates order states; Open, value zero, is the default and is what OrderModel.InProduction
 * checks.
 */
namespace BelvoVia.Enums
{
    public enum OrderType
    {
        Open,
        Release
    }
}
