/*
 * Abstracts showing a text message, and implementers decide how it is displayed.
 */
namespace BELVOVIA
{
    public interface ToastMessage
    {
        void Show(string message);
    }
}
