/*
 * Enumerates two list layout directions; Vertical, value zero, is the default.
 */
namespace BelvoVia.Enums
{
    public enum ListOrientation
    {
        Vertical,
        Horizontal
    }
}
