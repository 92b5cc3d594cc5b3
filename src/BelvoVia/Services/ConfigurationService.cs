/*
 * Loads the saved settings from the Akavache user-account cache under the key kds_configuration,
 * copies them into the static Utility settings, refreshes the remote printer list and writes the
 * settings back. GetConfig is the entry point: it reads the cache, applies the values, fetches the
 * server time, then reloads printers, and that reload saves everything again. The private _config
 * model is the copy that gets persisted, while Utility holds the live values; SaveAllConfiguration
 * copies Utility into _config before each write, so whatever is in Utility is what gets stored.
 */
using Akavache;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.Services.NetworkHandler;
using BelvoVia.Services.Rest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace BelvoVia.Services
{
    public class ConfigurationService
    {
        /// <summary>
        /// Taken from the shared factory, so it is the same order service other callers get; here
        /// it is used only for the server time.
        /// </summary>
        private readonly IOrderService _orderService = ServiceFactory.Instance.GetOrderService();
        /// <summary>
        /// Created directly rather than through ServiceFactory, so it is a separate instance from
        /// the factory's printer service.
        /// </summary>
        private readonly PrinterRest _printerRest = new PrinterRest();
        /// <summary>
        /// Starts as an empty model so SaveAllConfiguration has a target even before GetConfig
        /// runs; GetConfig replaces it.
        /// </summary>
        private ConfigurationModel _config = new ConfigurationModel();

        public async Task GetConfig()
        {
            _config = await GetConfigurationFromCache();
            if (_config != null)
            {
                Utility.KdsId = _config.MonitorCode;
                Utility.KdsServerUrl = _config.KdsServerUrl;
                Utility.SoundListSelectedId = _config.SelectedSoundListId;
                Utility.SelectedRemotePrinterEnabled = _config.SelectedRemotePrinterEnabled;
                Utility.SelectedRemotePrintersAvailableId = _config.SelectedRemotePrinterId;
                Utility.RemotePrintersAvailable = _config.PrinterOptsAvailable;
                // A saved index can be out of range for a shorter option list, for example index 5
                // with 3 options; it resets to 0, and the reset is written into _config so the
                // next save stores the corrected value.
                if (_config.SelectedElapsedTimeFilterReleasedOrdersIndex < Utility.ElapsedTimeFilterReleasedOrdersOptionList.Count)
                    Utility.SelectedElapsedTimeFilterReleasedOrdersIndex = _config.SelectedElapsedTimeFilterReleasedOrdersIndex;
                else
                {
                    Utility.SelectedElapsedTimeFilterReleasedOrdersIndex = 0;
                    _config.SelectedElapsedTimeFilterReleasedOrdersIndex = Utility.SelectedElapsedTimeFilterReleasedOrdersIndex;
                }
                // The server time is fetched only when the cache read succeeded.
                Utility.ServerDatetime = await _orderService.GetServerDateTimeSync();
            }
            else
            {
                // A failed cache read applies nothing, and the printer list below is saved with
                // the current settings.
                _config = new ConfigurationModel();
            }
            await LoadRemotePrintersConfiguration(LoadPrinters);
        }

        /// <summary>
        /// A null list from the server leaves Utility and the cache untouched and skips the
        /// callback; otherwise LoadPrinters rebuilds and saves the list before the callback
        /// receives the fetched models.
        /// </summary>
        public async Task LoadRemotePrintersConfiguration(Action<List<PrinterModel>> methodName)
        {
            var list = await _printerRest.GetRemotePrintersAvailableAsync();
            if (list != null)
            {
                var printerList = list.ToList();
                LoadPrinters(printerList.ToList());
                methodName?.Invoke(printerList);
            }
        }

        private void LoadPrinters(List<PrinterModel> printers)
        {
            if (printers != null)
            {
                // Cleared in place rather than replaced; after GetConfig,
                // _config.PrinterOptsAvailable refers to this same list object, so both see the
                // rebuilt contents.
                Utility.RemotePrintersAvailable.Clear();
                foreach (var printerModel in printers)
                {
                    var printerModelGlob = _printerRest.GetModelFromObject(printerModel);
                    // Printers that GetModelFromObject cannot convert are dropped, so the saved
                    // list can be shorter than the fetched one.
                    if (printerModelGlob != null)
                    {
                        Utility.RemotePrintersAvailable.Add(printerModelGlob);
                    }
                }
                _config.PrinterOptsAvailable = Utility.RemotePrintersAvailable;
                SaveAllConfiguration();
            }
        }

        public async Task<ConfigurationModel> GetConfigurationFromCache()
        {
            try
            {
                // GetAllKeys emits one collection holding every key; FirstOrDefaultAsync takes
                // that collection, which is null only if nothing was emitted.
                var content = await
                    BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
                if (content != null && content.Contains("kds_configuration"))
                {
                    return await BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration");
                }
                else
                {
                    // With no stored settings, the defaults are a fixed server URL and monitor
                    // code, no selected printer, and the current filter index and printer list
                    // from Utility.
                    return new ConfigurationModel()
                    {
                        KdsServerUrl = @"http://kds-server.example:5050",
                        MonitorCode = "00",
                        SelectedElapsedTimeFilterReleasedOrdersIndex = Utility.SelectedElapsedTimeFilterReleasedOrdersIndex,
                        SelectedRemotePrinterId = 0,
                        SelectedRemotePrinterEnabled = false,
                        PrinterOptsAvailable = Utility.RemotePrintersAvailable
                    };
                }
            }
            catch
            {
                // Any cache or deserialization error becomes null, which GetConfig treats as a
                // failed read.
                return null;
            }
        }

        /// <summary>
        /// Uses the same key that GetConfigurationFromCache looks for, overwriting the previous
        /// settings.
        /// </summary>
        public async Task SaveConfiguration(ConfigurationModel configurationModel)
        { await BlobCache.UserAccount.InsertObject("kds_configuration", configurationModel); }

        public void SaveAllConfiguration()
        {
            _config.MonitorCode = Utility.KdsId;
            _config.KdsServerUrl = Utility.KdsServerUrl;
            _config.PrinterOptsAvailable = Utility.RemotePrintersAvailable;
            _config.SelectedElapsedTimeFilterReleasedOrdersIndex = Utility.SelectedElapsedTimeFilterReleasedOrdersIndex;
            _config.SelectedRemotePrinterEnabled = Utility.SelectedRemotePrinterEnabled;
            _config.SelectedRemotePrinterId = Utility.SelectedRemotePrintersAvailableId;
            _config.SelectedSoundListId = Utility.SoundListSelectedId;
            // The write is started and not awaited, so this method returns before the cache is
            // updated.
            SaveConfiguration(_config);
        }

        public async Task<bool> TestConnectionUrlServer(string url)
        {
            return await NetworkManager.TestRequestSendAsync(url);
        }
    }
}
