/*
 * Keeps the settings screen's state in change-notifying properties and copies it into the shared
 * Utility settings. The constructor wires three commands and starts a fire-and-forget load of the
 * saved URL, id and printer list. Confirm shows the overlay and loading indicator and tests the
 * URL, then either applies and saves the values or shows the connection card; that card's Try
 * again and Cancel commands hide it, then retry or dismiss the overlay. StartScanningAsync asks
 * the connection service for a URL and applies it on the main thread, and both paths end in
 * ApplyConfiguration.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BelvoVia.Effects;
using BelvoVia.Helper;
using BelvoVia.Resx;
using BelvoVia.Services;
using BelvoVia.Views;
using Xamarin.Forms;

namespace BelvoVia.ViewModel
{
    /// <summary>
    /// Drives the settings screen: restores the saved configuration when created, tests the
    /// entered URL on Confirm before saving and applying it, and scans the network for a server.
    /// </summary>
    public class SettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A single instance for the view model's lifetime, used for loading, testing, saving and
        /// reloading the remote printers.
        /// </summary>
        private readonly ConfigurationService _configurationService = new ConfigurationService();
        private string _textKdsUrlServer;
        private string _textKdsId;
        private List<string> _soundListAvailable;
        private int _soundListSelectedId;
        private List<string> _printNameListAvailable;
        private int _printersListSelectedId;
        private bool _printoutEnabled;
        private bool _overlayVisibility;
        private bool _indicatorFrameVisibility;
        private string _textLoading;
        private bool _connectionCardVisibility;

        public SettingsViewModel()
        {
            ConfirmButtonCommand = new Command(ConfirmConfiguration);
            // Hides the card first, then reruns the whole confirm flow, which brings back the
            // overlay and indicator.
            ButtonTryAgainCommand = new Command(() =>
            {
                ConnectionCardVisibility = false;
                ConfirmConfiguration();
            });
            // Cancel leaves both the entered URL and the Utility settings untouched.
            ButtonCancelCommand = new Command(() =>
            {
                ConnectionCardVisibility = false;
                OverlayVisibility = false;
            });
            // LoadConfiguration is async void and is not awaited, so the constructor returns
            // before the saved values arrive; they reach the view through PropertyChanged once
            // GetConfig completes.
            LoadConfiguration();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public ICommand ConfirmButtonCommand { get; }
        public ICommand ButtonTryAgainCommand { get; }
        public ICommand ButtonCancelCommand { get; }

        public string TextKdsUrlServer
        {
            get => _textKdsUrlServer;
            set { _textKdsUrlServer = value; OnPropertyChanged(); }
        }

        public string TextKdsId
        {
            get => _textKdsId;
            set { _textKdsId = value; OnPropertyChanged(); }
        }

        public List<string> SoundListAvailable
        {
            get => _soundListAvailable;
            set { _soundListAvailable = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The radio group's name for SoundListSelectedId, the sound to confirm, which the preview
        /// plays.
        /// </summary>
        public int SoundSelectedId
        {
            get => _soundListSelectedId;
            set
            {
                // Writes through SoundListSelectedId, so both names share one field; one set
                // raises PropertyChanged for SoundListSelectedId and then for SoundSelectedId.
                SoundListSelectedId = value;
                OnPropertyChanged();
            }
        }

        public int SoundListSelectedId
        {
            get => _soundListSelectedId;
            set { _soundListSelectedId = value; OnPropertyChanged(); }
        }

        public List<string> PrintNameListAvailable
        {
            get => _printNameListAvailable;
            set { _printNameListAvailable = value; OnPropertyChanged(); }
        }

        public int PrintersListSelectedId
        {
            get => _printersListSelectedId;
            set { _printersListSelectedId = value; OnPropertyChanged(); }
        }

        public bool PrintoutEnabled
        {
            get => _printoutEnabled;
            set { _printoutEnabled = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Computed from Utility on each read and never raised through PropertyChanged.
        /// </summary>
        public bool SelectedRemotePrinterEnabled => Utility.SelectedRemotePrinterEnabled;

        public bool OverlayVisibility
        {
            get => _overlayVisibility;
            set { _overlayVisibility = value; OnPropertyChanged(); }
        }

        public bool IndicatorFrameVisibility
        {
            get => _indicatorFrameVisibility;
            set { _indicatorFrameVisibility = value; OnPropertyChanged(); }
        }

        public string TextLoading
        {
            get => _textLoading;
            set { _textLoading = value; OnPropertyChanged(); }
        }

        public bool ConnectionCardVisibility
        {
            get => _connectionCardVisibility;
            set { _connectionCardVisibility = value; OnPropertyChanged(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The names of the server's printers, with the saved choice selected.
        /// </summary>
        public void GetPrinterNames()
        {
            PrintNameListAvailable = Utility.RemotePrintersAvailable.Select(printer => printer.Name).ToList();
            // The index is set after the list is replaced, so it refers to the new items.
            PrintersListSelectedId = Utility.SelectedRemotePrintersAvailableId;
        }

        public void GetSoundNames()
        {
            SoundListAvailable = Utility.SoundList.Select(sound => sound.Name).ToList();
            SoundListSelectedId = Utility.SoundListSelectedId;
        }

        /// <summary>
        /// While the app has no connection to its server, probes the network for one and
        /// configures the first found as a confirmed URL is.
        /// </summary>
        public async Task StartScanningAsync()
        {
            // Returns at once, before isScanning is touched, when a connection already exists.
            if (Utility.IsConnected) return;
            SettingsView.isScanning = true;
            var url = await DependencyService.Get<IConnectionService>().getConnectionUrl();
            // BeginInvokeOnMainThread doesn't wait, so the returned task completes before
            // ApplyConfiguration runs, and isScanning stays true until the posted work finishes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (url != null)
                {
                    TextKdsUrlServer = url;
                    // The static entry is set directly as well as through the bound
                    // TextKdsUrlServer.
                    SettingsView.StaticEntryServerUrl.Text = url;
                    await ApplyConfiguration(url);
                    DependencyService.Get<IToastMessage>().Show($"{AppResources.CONFIGURED_SERVER} {url}");
                }
                else
                {
                    DependencyService.Get<IToastMessage>().Show(AppResources.NO_URL_FOUND);
                }
                SettingsView.isScanning = false;
            });
        }

        private async void LoadConfiguration()
        {
            // GetConfig fills Utility, and the fields are copied from it only after that
            // completes.
            await _configurationService.GetConfig();
            TextKdsUrlServer = Utility.KdsServerUrl;
            TextKdsId = Utility.KdsId;
            GetPrinterNames();
        }

        private async void ConfirmConfiguration()
        {
            OverlayVisibility = true;
            IndicatorFrameVisibility = true;
            TextLoading = AppResources.START_LOADING;
            // Until the test returns, the overlay and indicator stay up and Confirm can be pressed
            // again.
            var connected = await _configurationService.TestConnectionUrlServer(TextKdsUrlServer);
            IndicatorFrameVisibility = false;
            // The overlay is left up in both outcomes: success hides it after saving, while
            // failure passes it to the connection card, whose commands clear it.
            if (connected)
            {
                await ApplyConfiguration(TextKdsUrlServer);
                OverlayVisibility = false;
                DependencyService.Get<IToastMessage>().Show(AppResources.CHANGES_SAVED);
            }
            else
            {
                ConnectionCardVisibility = true;
            }
        }

        /// <summary>
        /// KdsId goes in before the URL, whose setter builds the endpoints from it.
        /// </summary>
        private async Task ApplyConfiguration(string url)
        {
            Utility.KdsId = TextKdsId;
            Utility.KdsServerUrl = url;
            Utility.SoundListSelectedId = SoundListSelectedId;
            // SoundList is indexed with the selected id as is, so that id must be within
            // SoundList's range.
            Utility.SelectedSound = Utility.SoundList[SoundListSelectedId].SoundFile;
            // A picker with nothing selected reports -1, which is stored as 0, the first printer;
            // 2 stays 2.
            Utility.SelectedRemotePrintersAvailableId = PrintersListSelectedId < 0 ? 0 : PrintersListSelectedId;
            Utility.SelectedRemotePrinterEnabled = PrintoutEnabled;
            _configurationService.SaveAllConfiguration();
            Utility.ConfiguredServer = true;
            // The callback ignores the printers it receives and rereads
            // Utility.RemotePrintersAvailable through GetPrinterNames, which also reapplies the
            // saved printer index.
            await _configurationService.LoadRemotePrintersConfiguration(printers => GetPrinterNames());
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name, so each setter announces
            // itself.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
