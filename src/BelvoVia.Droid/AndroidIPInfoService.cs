using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.Net.Wifi;
using BelvoVia.Converters;
using BelvoVia.Services;

[assembly: Xamarin.Forms.Dependency(typeof(BelvoVia.Droid.AndroidIPInfoService))]
namespace BelvoVia.Droid
{
    /// <summary>
    /// The device's network: its Wi-Fi address, as the first three parts that the server scan
    /// completes (192.168.25.40 gives 192.168.25).
    /// </summary>
    public class AndroidIPInfoService : IPInfoService
    {
        public string GetDeviceIP()
        {
            var wifiManager = (WifiManager)Application.Context.GetSystemService(Context.WifiService);
            var address = new IPAddress(BitConverter.GetBytes(wifiManager.ConnectionInfo.IpAddress));
            return IpConverter.GetPrefix(address.ToString());
        }
    }
}
