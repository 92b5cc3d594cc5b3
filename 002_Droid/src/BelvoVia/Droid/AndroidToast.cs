using Android.App;
using Android.Widget;
namespace BELVOVIA.Droid
{
    public class AndroidToast : ToastMessage
    {
        public void Show(string message)
        {
            // Application context lets this run without holding an activity.
            Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }
    }
}
