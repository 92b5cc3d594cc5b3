/*
 * Finds a server on the local network and offers a single-URL reachability check. The scan takes
 * the device value from the DependencyService IP service and builds one URL per host number from
 * it. It starts one task per URL and returns the first URL whose check succeeds. Any exception
 * during setup or waiting gives null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelvoVia.Services.NetworkHandler;
using Xamarin.Forms;

[assembly: Dependency(typeof(BelvoVia.Services.ConnectionService))]

namespace BelvoVia.Services
{
    public class ConnectionService : IConnectionService
    {
        public async Task<bool> VerifyConnection(string url)
        {
            return await NetworkManager.TestRequestSendAsync(url);
        }

        /// <summary>
        /// Probes hosts 1 to 254 on port 5050 in parallel. Returns the first URL that answers, or
        /// null.
        /// </summary>
        public async Task<string> getConnectionUrl()
        {
            try
            {
                var ipInfoService = DependencyService.Get<IPInfoService>();
                var deviceIP = ipInfoService.GetDeviceIP();
                // The probes call whatever IConnectionService is registered, which the assembly
                // attribute above sets to this class.
                var connectionService = DependencyService.Get<IConnectionService>();
                var tasks = new List<Task<string>>();
                var ctoken = new CancellationTokenSource();
                for (int i = 1; i < 255; i++)
                {
                    var url = $"http://{deviceIP}.{i}:5050";

                    tasks.Add(Task.Run(async () =>
                    {
                        if (await connectionService.VerifyConnection(url))
                        {
                            // This stops only probes not yet started. Running ones finish in the
                            // background.
                            ctoken.Cancel();
                            return url;
                        }
                        return null;
                    }, ctoken.Token));
                }

                while (tasks.Count > 0)
                {
                    // Each finished task is removed so WhenAny never returns it again. After all
                    // 254 tasks finish with no URL, the loop ends and null is returned.
                    var finished = await Task.WhenAny(tasks);
                    tasks.Remove(finished);

                    // Cancelled and faulted tasks are skipped, so reading Result cannot throw.
                    if (finished.Status == TaskStatus.RanToCompletion && finished.Result != null)
                    {
                        return finished.Result;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
