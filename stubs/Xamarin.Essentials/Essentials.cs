// Replacement of Xamarin.Essentials' device part (the served netstandard build throws): the
// members the app calls, over the stand-in device. Its values come from settings (environment
// variables BELVOVIA_DEVICE_*): WIDTH, HEIGHT and DENSITY of the screen (a landscape tablet,
// 1280x800 at density 1), NETWORK (Internet or None) and DATA, the folder of stored values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    internal static class DeviceSettings
    {
        public static string Get(string name, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable("BELVOVIA_DEVICE_" + name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private static string _dataFolder;

        /// <summary>
        /// Read once: the app keeps its data folder for as long as it runs.
        /// </summary>
        public static string DataFolder => _dataFolder ?? (_dataFolder = Get("DATA", Path.Combine(Path.GetTempPath(), "belvovia-device")));
    }

    public static class Preferences
    {
        private static readonly object Lock = new object();

        private static string FilePath => Path.Combine(DeviceSettings.DataFolder, "preferences.json");

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static string Get(string key, string defaultValue)
        {
            lock (Lock)
            {
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string key, string value)
        {
            lock (Lock)
            {
                var values = Load();
                values[key] = value;
                Directory.CreateDirectory(DeviceSettings.DataFolder);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            }
        }
    }

    public static class VersionTracking
    {
        public static string CurrentVersion { get; private set; }

        /// <summary>
        /// Takes the version of the app assembly that calls it, as the device takes the package's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Track()
        {
            CurrentVersion = Assembly.GetCallingAssembly().GetName().Version.ToString(2);
        }
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(
            double.Parse(DeviceSettings.Get("WIDTH", "1280"), CultureInfo.InvariantCulture),
            double.Parse(DeviceSettings.Get("HEIGHT", "800"), CultureInfo.InvariantCulture),
            double.Parse(DeviceSettings.Get("DENSITY", "1"), CultureInfo.InvariantCulture));
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            (NetworkAccess)Enum.Parse(typeof(NetworkAccess), DeviceSettings.Get("NETWORK", "Internet"));
    }
}
