/*
 * Shows a text message as a long Android toast, and is registered with the Xamarin.Forms
 * dependency service as the IToastMessage implementation.
 */
using Android.App;
using Android.Widget;
using BelvoVia.Effects;

[assembly: Xamarin.Forms.Dependency(typeof(BelvoVia.Droid.AndroidToast))]
namespace BelvoVia.Droid
{
    public class AndroidToast : IToastMessage
    {
        public void Show(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }
    }
}
