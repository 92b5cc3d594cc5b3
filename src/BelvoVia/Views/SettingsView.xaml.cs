/*
 * Code-behind for a settings page that loads printer and sound lists into its view model and binds
 * it as the page's BindingContext. Each time the page appears, it reloads the stored server URL,
 * KDS id and lists from Utility. It starts the view model's scan on a background task unless the
 * static isScanning flag is set. It also sets Utility.InConfiguring, which OnDisappearing clears.
 * Picking a radio button plays the chosen sound.
 */
using System.Threading.Tasks;
using XLabs.Forms.Controls;
using Xamarin.Forms;
using BelvoVia.Views;
using BelvoVia.ViewModel;
using BelvoVia.Helper;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms.Xaml;

namespace BelvoVia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public static BindableRadioGroup radioGroup { get; set; }
        public static bool isScanning;

        private readonly SettingsViewModel _settingsViewModel = new SettingsViewModel();

        public static Entry StaticEntryServerUrl { get; set; }
        public static Entry StaticEntryKdsId { get; set; }

        public SettingsView()
        {
            InitializeComponent();

            _settingsViewModel.GetPrinterNames();
            _settingsViewModel.GetSoundNames();
            _settingsViewModel.PrintoutEnabled = _settingsViewModel.SelectedRemotePrinterEnabled;
            _settingsViewModel.PrintersListSelectedId = _settingsViewModel.PrintersListSelectedId;
            RadioGroup.ItemsSource = _settingsViewModel.SoundListAvailable;
            _settingsViewModel.SoundListSelectedId = _settingsViewModel.SoundListSelectedId;
            KdsIdEntry.Text = Utility.KdsId;

            // These statics point at the most recently built page's controls, so a later instance
            // replaces them.
            radioGroup = RadioGroup;
            StaticEntryKdsId = KdsIdEntry;
            StaticEntryServerUrl = ServerUrlEntry;

            BindingContext = _settingsViewModel;
        }

        private void RadioGroup_CheckedChanged(object sender, int e)
        {
            var player = CrossSimpleAudioPlayer.Current;
            // The selected id indexes Utility.SoundList directly, so it must be a valid index
            // there.
            player.Load(Utility.SoundList[_settingsViewModel.SoundListSelectedId].SoundFile);
            player.Play();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!isScanning)
            {
                // The scan runs on a thread pool task that is not awaited, so OnAppearing does not
                // wait for it.
                Task.Run(() =>
                {
                    _settingsViewModel.StartScanningAsync();
                });
            }
            ServerUrlEntry.Text = Utility.KdsServerUrl;
            KdsIdEntry.Text = Utility.KdsId;
            _settingsViewModel.GetPrinterNames();
            _settingsViewModel.PrintoutEnabled = _settingsViewModel.SelectedRemotePrinterEnabled;
            _settingsViewModel.PrintersListSelectedId = _settingsViewModel.PrintersListSelectedId;
            _settingsViewModel.GetSoundNames();
            _settingsViewModel.SoundSelectedId = _settingsViewModel.SoundListSelectedId;

            // InConfiguring stays true only while this page is shown.
            Utility.ReleaseOrderIsOpen = false;
            Utility.InConfiguring = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Utility.InConfiguring = false;
        }

    }
}
