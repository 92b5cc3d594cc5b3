/*
 * Sets up the application at startup: it loads its XAML, records the screen size and orientation
 * in Utility, and shows MainPage inside a NavigationPage so that pages can be pushed onto a stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BELVOVIA.Resx;
using Xamarin.Essentials;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            KDSColorTheme theme = new KDSColorTheme();
            

            // Pixels divided by density give device-independent units, and the int cast truncates
            // them; e.g. 1920 pixels at density 2.0 gives 960.
            Utility.ScreenHeight = (int) (Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density);
            Utility.ScreenWidth = (int) (Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density);
           
            // Orientation is decided only once, here; equal height and width counts as HORIZONTAL.
            if(Utility.ScreenHeight > Utility.ScreenWidth)
            {
                Utility.CurrentDeviceOrientation = ListOrientation.VERTICAL;
            }
            else
            {
                Utility.CurrentDeviceOrientation = ListOrientation.HORIZONTAL;
            }

            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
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
