/*
 * Names the two directions a list can be laid out in.
 */
namespace BELVOVIA
{
    public enum ListOrientation
    {
        VERTICAL,
        HORIZONTAL
    }
}
