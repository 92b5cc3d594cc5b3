/*
 * Distinguishes open orders from released ones with two named values.
 */
namespace BELVOVIA
{
    public enum OrderType
    {
        OPEN,
        RELEASE
    }
}
