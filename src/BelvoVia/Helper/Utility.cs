/*
 * Holds app-wide static state: kitchen server settings, API endpoint strings, sound and printer
 * choices, screen sizes and the released-orders time filter. SelectedSound, KdsServerUrl and KdsId
 * persist through Xamarin.Essentials Preferences and are cached in private fields, which are
 * reloaded whenever the cache is empty. The endpoint properties get values only when KdsServerUrl
 * is assigned, combining the URL with KdsId and the chosen filter value. Changing KdsId or the
 * filter index later leaves those strings unchanged until KdsServerUrl is assigned again.
 */
using BelvoVia.Enums;
using BelvoVia.Model;
using BelvoVia.Resx;
using BelvoVia.Views;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BelvoVia.Helper
{
    public static class Utility
    {
        /// <summary>
        /// Raw JSON read by TimeZoneConverter. Only its isDaylightSavingTime field is used.
        /// </summary>
        public static string ServerDatetime;

        /// <summary>
        /// Holds a sound file name, such as Beep1.wav, not a display name from SoundList.
        /// </summary>
        public static string SelectedSound
        {
            get 
            { 
                // An empty cache reads the preference again, with Beep1.wav as the default.
                if (string.IsNullOrEmpty(_selectedSound))
                {
                    _selectedSound = Preferences.Get("SoundBeep", "Beep1.wav");
                }
                return _selectedSound;
            }
            set 
            { 
                // The preference is written before the cache. Assigning an empty string is not
                // kept by the cache, because the getter reloads from Preferences whenever the
                // field is empty.
                Preferences.Set("SoundBeep", value);
                _selectedSound = value;
            }
        }
        /// <summary>
        /// Caches for KdsId and SelectedSound, filled lazily by their getters.
        /// </summary>
        private static string _kdsId;
        private static string _selectedSound;
        /// <summary>
        /// Starts as an empty list, so readers get no printers rather than null before it is
        /// filled.
        /// </summary>
        public static List<PrinterModel> RemotePrintersAvailable { get; set; } = new List<PrinterModel>();
        public static bool SelectedRemotePrinterEnabled { get; set; }
        public static int SelectedRemotePrintersAvailableId { get; set; }
        /// <summary>
        /// SoundFile names here must match the files that SelectedSound can hold.
        /// </summary>
        public static List<SoundModel> SoundList { get; set; } = new List<SoundModel>() {
            new SoundModel() { Name = AppResources.SOUND1, SoundFile = "Beep1.wav" },
            new SoundModel() { Name = AppResources.SOUND2, SoundFile = "Beep2.wav"},
            new SoundModel() { Name = AppResources.SOUND3, SoundFile = "Beep3.wav"},
        };
        public static int SoundListSelectedId { get; set; }
        public static int ScreenHeight { get; set; }
        public static readonly int SummaryButtonOffset = 32;
        public static readonly int SummaryDrawerLayoutWidth = 300;

        private static string _kdsServerUrl;
        public static string KdsServerUrl
        {
            get
            {
                // With no stored URL this yields an empty string, and Preferences is read again on
                // every get until a URL is set.
                if (string.IsNullOrEmpty(_kdsServerUrl))
                {
                    _kdsServerUrl = Preferences.Get("KDSUrlServer", string.Empty);
                }
                return _kdsServerUrl;
            }
            set
            {
                // The endpoint strings are assigned only here. They take KdsId and the filter
                // index as they are now, so set those first.
                Preferences.Set("KDSUrlServer", value);
                // KitchenStatus=0 asks for open orders, while the released and average-time
                // queries use 1. For example, with value U and KdsId "00" this becomes U +
                // "/api/Order/GetOrders/Query?KitchenStatus=0&MonitorCode=00".
                OpenOrdersData = value + $"/api/Order/GetOrders/Query?KitchenStatus=0&MonitorCode={KdsId}";
                PutOrderItemStatus = value + "/api/OrderItem/UpdateItems/";
                PutInfoRemotePrinter = value + "/api/Printers/RemotePrinting";
                // With index 2, TimeRangeView=120. The values are minutes, matching the "2h"
                // label.
                GetReleaseOrders = value + $"/api/Order/GetOrders/Query?KitchenStatus=1&MonitorCode={KdsId}&TimeRangeView={ElapsedTimeFilterReleasedOrdersOptions[SelectedElapsedTimeFilterReleasedOrdersIndex]}";
                AverageTimeOrderData = value + $"/api/Order/GetAverageTimeOrder/Query?KitchenStatus=1&MonitorCode={KdsId}";
                GetServerDateTime = value + "/api/Order/GetDateTimefromServer";
                GetRemotePrinterAvailable = value + "/api/Printers/GetPrinters";
                UpdateProductionStatus = value + "/api/Order/UpdateProductionStatus/";
                // The cache is updated last, after the preference and every endpoint string have
                // been written.
                _kdsServerUrl = value;
            }
        }

        public static string KdsId
        {
            get 
            {
                if (string.IsNullOrEmpty(_kdsId))
                {
                    // If nothing is stored, the monitor id falls back to "00".
                    _kdsId = Preferences.Get("KDSId", "00");
                }
                return _kdsId; 
            }
            set 
            {
                // If set after KdsServerUrl, the endpoint strings keep the old MonitorCode until
                // the URL is assigned again.
                Preferences.Set("KDSId", value);
                _kdsId = value;
            }
        }
        
        /// <summary>
        /// The endpoint properties stay null until KdsServerUrl is assigned during this run,
        /// because the getter there does not build them.
        /// </summary>
        public static string OpenOrdersData { get; set; }
        public static string PutInfoRemotePrinter { get; set; }
        public static string PutOrderItemStatus { get; set; }
        public static string GetReleaseOrders { get; set; }
        public static string AverageTimeOrderData { get; set; }
        public static string GetServerDateTime { get; set; }

        public static int ScreenWidth { get; set; }
        public static string GetRemotePrinterAvailable { get; set; }

        public static ListOrientation CurrentDeviceOrientation { get; set; }
        public static string UpdateProductionStatus { get; set; }
        public static bool IsConnected { get; set; }
        public static HomeView Navigation { get; set; }

        /// <summary>
        /// Defaults to 100 until other code changes it.
        /// </summary>
        public static int TabBarHeight { get; set; } = 100;
        public static bool InConfiguring { get; set; } = false;
        public static bool ConfiguredServer { get; set; } = false;
        /// <summary>
        /// The label and value lists are parallel and must stay the same length. Both are read by
        /// SelectedElapsedTimeFilterReleasedOrdersIndex.
        /// </summary>
        public static List<string> ElapsedTimeFilterReleasedOrdersOptionList { get; } = new List<string>() { "30m", "1h", "2h", "3h", "4h" };
        public static List<int> ElapsedTimeFilterReleasedOrdersOptions { get; } = new List<int>() { 30, 60, 120, 180, 240 };
        /// <summary>
        /// Must stay between 0 and 4, the bounds of the option lists. Any other value throws
        /// ArgumentOutOfRangeException when KdsServerUrl is assigned.
        /// </summary>
        public static int SelectedElapsedTimeFilterReleasedOrdersIndex = 0;
        public static bool ReleaseOrderIsOpen = false;
    }
}
