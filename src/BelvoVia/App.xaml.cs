/*
 * Starts the Xamarin.Forms app by setting up the Akavache cache, version tracking, color theme
 * resources, UI culture, screen size and orientation, then shows the main page inside a navigation
 * stack. The lifecycle overrides are left empty.
 */
using System.Windows;
using BelvoVia.Enums;
using BelvoVia.Helper;
using System.Globalization;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelvoVia
{
    public partial class App : Application
    {
        public App()
        {
            // The application name is set before EnsureInitialized because Akavache uses it when
            // it creates its caches.
            Akavache.BlobCache.ApplicationName = "BelvoViaAndroid";
            Akavache.BlobCache.EnsureInitialized();
            Xamarin.Essentials.VersionTracking.Track();
            InitializeComponent();
            KdsColorTheme kdsColorTheme = new KdsColorTheme();
            kdsColorTheme.SetKdsColorThemeToResources();
            // Both the thread and the resource class get the installed UI culture, so localized
            // strings follow the device language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
            Resx.AppResources.Culture = CultureInfo.InstalledUICulture;
            // Dividing pixels by density gives device-independent units; for example, 1920 pixels
            // at density 3.0 gives 640.
            Utility.ScreenHeight = (int)(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density);
            Utility.ScreenWidth = (int)(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density);
            // A square screen, where height equals width, counts as Horizontal.
            Utility.CurrentDeviceOrientation = Utility.ScreenHeight > Utility.ScreenWidth ? ListOrientation.Vertical : ListOrientation.Horizontal;
            // The main page is created last, so the screen size and orientation values above are
            // already set when it is built.
            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
