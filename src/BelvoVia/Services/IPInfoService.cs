/*
 * Declares a synchronous lookup of the device IP address as a string.
 */
namespace BelvoVia.Services
{
    public interface IPInfoService
    {
        string GetDeviceIP();
    }
}
