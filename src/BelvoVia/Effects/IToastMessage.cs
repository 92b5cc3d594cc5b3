/*
 * Declares a single-method contract for displaying a given message string.
 */
namespace BelvoVia.Effects
{
    public interface IToastMessage
    {
        void Show(string message);
    }
}
