/*
 * Launcher activity that hosts the Xamarin.Forms app. It replaces the splash theme with the main
 * theme, initialises Xamarin.Essentials and Xamarin.Forms, loads App, and passes permission
 * results back to Essentials. Screen size and orientation changes are declared as handled, so
 * rotation does not recreate the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace BelvoVia.Droid
{
    [Activity(Label = "BELVOVIA", Icon = "@drawable/app_logo", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.User)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The title feature must be requested before any window content exists, so it comes
            // before base.OnCreate.
            Window.RequestFeature(WindowFeatures.NoTitle);
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            // This swaps the splash style from the Activity attribute for the main theme before
            // the base class builds the window.
            base.SetTheme(Resource.Style.MainTheme);
            base.OnCreate(savedInstanceState);

            // The experimental flag must be set before Forms.Init, which reads flags during
            // initialisation.
            Xamarin.Forms.Forms.SetFlags("CollectionView_Experimental");

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
            this.Window.SetStatusBarColor(new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark)));
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Essentials completes its pending permission requests from this callback, so without
            // this forwarding they would not receive a result.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
