/*
 * Static app-wide settings: screen size and orientation that App sets at startup, fixed layout
 * sizes, and three values persisted through Xamarin.Essentials Preferences. Each persisted
 * property caches its value in a field, reads Preferences on first use, and writes both the store
 * and the field on set.
 */
using Xamarin.Essentials;

namespace BELVOVIA
{
    public static class Utility
    {
        /// <summary>
        /// A mutable default of 100, unlike the two readonly sizes below.
        /// </summary>
        private static int tabBarHeight = 100;
        public readonly static int SummaryButtonOffset = 32;
        public readonly static int SummaryDrawerLayoutWidth = 300;
        private static int screenHeight;
        private static int screenWidth;
        private static string selectedSound;
        private static string kdsServerUrl;
        private static string kdsId;

        public static int TabBarHeight
        {
            get { return tabBarHeight; }
            set { tabBarHeight = value; }
        }

        public static int ScreenHeight
        {
            get { return screenHeight; }
            set { screenHeight = value; }
        }

        public static int ScreenWidth
        {
            get { return screenWidth; }
            set { screenWidth = value; }
        }

        public static string SelectedSound
        {
            get
            {
                // A null or empty cache triggers a read, which falls back to a default sound file
                // name when nothing is stored.
                if (string.IsNullOrEmpty(selectedSound))
                {
                    selectedSound = Preferences.Get("SoundBeep", "Beep1.wav");
                }
                return selectedSound;
            }
            set
            {
                Preferences.Set("SoundBeep", value);
                selectedSound = value;
            }
        }

        public static string KDSServerUrl
        {
            get
            {
                if (string.IsNullOrEmpty(kdsServerUrl))
                {
                    // ServerUrl copies this value once, so a value set afterwards is stored but
                    // those URLs do not use it while the app keeps running.
                    kdsServerUrl = Preferences.Get("KDSUrlServer", "http://kds-server.example:5005");
                }
                return kdsServerUrl;
            }
            set
            {
                Preferences.Set("KDSUrlServer", value);
                kdsServerUrl = value;
            }
        }

        public static string KDSId
        {
            get
            {
                if (string.IsNullOrEmpty(kdsId))
                {
                    // Returns "--" when no id was ever stored.
                    kdsId = Preferences.Get("KDSId", "--");
                }
                return kdsId;
            }
            set
            {
                Preferences.Set("KDSId", value);
                kdsId = value;
            }
        }

        public static ListOrientation CurrentDeviceOrientation { get; set; }
    }
}
