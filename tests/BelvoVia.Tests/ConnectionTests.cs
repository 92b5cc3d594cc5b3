/*
 * Drives the settings tab and the connection watch against the test server. It covers the status
 * icon's colour and beeps as the server comes and goes, the network scan that finds and saves a
 * server when none is configured, and confirmed settings stored in Utility, the user cache and
 * Preferences. It also covers the warning card when a confirmed URL can't be reached, and a
 * refused release while the stub reports no network. The private properties look controls up again
 * on each read, from the settings page at tab 2.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.UIComponents;
using BelvoVia.Views;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using Xunit;
using static BelvoVia.Tests.TestDevice;

namespace BelvoVia.Tests
{
    public class ConnectionTests
    {
        private static SettingsView Settings => (SettingsView)Home.Children[2];

        /// <summary>
        /// The URL entry is the one whose text already holds an http address, so it is found only
        /// once a URL has been filled in.
        /// </summary>
        private static Entry UrlEntry => Find<Entry>(Settings, entry => entry.Text?.StartsWith("http") == true);

        /// <summary>
        /// The warning card also has a Sim button (see the retry below); the grandparent test picks
        /// only the settings page's own confirm.
        /// </summary>
        private static Button Confirm => Find<Button>(Settings, button => button.Text == "Sim" && button.Parent.Parent is StackLayout);

        /// <summary>
        /// The overlay is whichever grid holds a LoadingIndicator.
        /// </summary>
        private static Grid Overlay => Find<Grid>(Settings, grid => grid.Children.OfType<LoadingIndicator>().Any());

        [Fact]
        public async Task TheConnectionIsWatchedAndItsLossShownAndHeard()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start();
            var indicator = await OnMain(() => Main.FindByName<FontImageSource>("IndicatorView"));
            // The icon colour flips once the app has reached the server, and the connected beep
            // must be logged by then.
            await device.Until(() => indicator.Color == Color.MediumSpringGreen, "the connected colour");
            Assert.Contains("sound: BeepConnected.wav", device.Lines);

            device.StopServer();

            // The lost server is given up to 30 seconds to show.
            await device.Until(() => indicator.Color == Color.Red, "the disconnected colour", 30);
            await device.UntilShown("sound: BeepDisconnected.wav");
            // Not configured in this run and unreachable: Settings shows with the new colour, after
            // its tab refresh.
            await device.Until(() => Home.CurrentPage == Settings, "the settings tab", 3);
        }

        [Fact]
        public async Task AServerFoundByTheScanIsConfiguredAndSaved()
        {
            if (await Isolated.Enter(this)) return;
            // configured: false starts the app with no server URL, so it scans; the toast expects
            // it to find the test server on port 5050.
            await using var device = await Start(configured: false, port: 5050);

            await device.UntilShown("toast: Servidor KDS configurado: http://127.0.0.1:5050", 30);
            await OnMain(() =>
            {
                Assert.Equal("http://127.0.0.1:5050", Utility.KdsServerUrl);
                Assert.True(Utility.ConfiguredServer);
                Assert.Equal("http://127.0.0.1:5050", SettingsView.StaticEntryServerUrl.Text);
            });
            // The URL also lands in Preferences under KDSUrlServer; the user cache is polled
            // rather than read once.
            Assert.Equal("http://127.0.0.1:5050", Xamarin.Essentials.Preferences.Get("KDSUrlServer", null));
            await device.Until(() => BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration").Wait().KdsServerUrl == "http://127.0.0.1:5050", "the saved URL");
        }

        [Fact]
        public async Task WithNoServerOnTheNetworkTheScanSaysSo()
        {
            if (await Isolated.Enter(this)) return;
            // No port is given, and the toast says the scan found no URL; ConfiguredServer stays
            // false.
            await using var device = await Start(configured: false);

            await device.UntilShown("toast: Nenhuma URL foi encontrada.Verifique sua conexão de rede <br/>e tente novamente", 30);
            await OnMain(() => Assert.False(Utility.ConfiguredServer));
        }

        [Fact]
        public async Task ConfirmedSettingsAreTestedSavedAndApplied()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(printers: Printers("Cozinha", "Bar"));
            await device.Until(() => Utility.RemotePrintersAvailable.Count == 2, "printers from the server");
            await OnMain(() => Home.SelectItem(2));
            await device.UntilShown("page: Configurações");

            await OnMain(() =>
            {
                Assert.Equal(device.Url, UrlEntry.Text);
                // The third radio button is expected to map to Beep3.wav and to sound list id 2
                // below.
                Find<BindableRadioGroup>(Settings).Children.OfType<RadioButton>().ElementAt(2).IsChecked = true;
                var printers = Find<Picker>(Settings);
                Assert.Equal(new[] { "Cozinha", "Bar" }, printers.ItemsSource.Cast<string>());
                // Index 1 selects Bar, which is saved as printer id 1.
                printers.SelectedIndex = 1;
                Find<CheckBox>(Settings).IsChecked = true;
                Click(Confirm);
            });

            // This is checked right after the click with no wait, so the chosen sound must play
            // during the confirm itself.
            Assert.Contains("sound: Beep3.wav", device.Lines);
            await device.UntilShown("toast: As alterações foram salvas com sucesso! < br / >< br / > as alterações entram em vigor imediatamente");
            await OnMain(() =>
            {
                Assert.False(Overlay.IsVisible);
                Assert.Equal("Beep3.wav", Utility.SelectedSound);
                Assert.Equal(1, Utility.SelectedRemotePrintersAvailableId);
                Assert.True(Utility.SelectedRemotePrinterEnabled);
            });
            var saved = await BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration");
            // The saved model ties the choices together: radio index 2, printer index 1, printing
            // on, and the unchanged server URL.
            Assert.Equal((2, 1, true, device.Url), (saved.SelectedSoundListId, saved.SelectedRemotePrinterId, saved.SelectedRemotePrinterEnabled, saved.KdsServerUrl));
            Assert.Equal("Beep3.wav", Xamarin.Essentials.Preferences.Get("SoundBeep", null));
        }

        [Fact]
        public async Task AFailedConfirmShowsTheWarningCard()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start();
            await OnMain(() => Home.SelectItem(2));
            await device.UntilShown("page: Configurações");
            var warning = await OnMain(() => Find<WarningMessage>(Settings));
            var overlay = await OnMain(() => Overlay);
            var urlEntry = await OnMain(() => UrlEntry);
            var confirm = await OnMain(() => Confirm);

            // The test expects the confirm to fail on port 9 on loopback and to show the warning
            // card above the overlay.
            await OnMain(() => { urlEntry.Text = "http://127.0.0.1:9"; Click(confirm); });
            await device.Until(() => warning.IsVisible && overlay.IsVisible, "the warning card over the overlay");
            await OnMain(() => Click(Find<Button>(warning, button => button.Text == "Não")));
            await OnMain(() => Assert.False(warning.IsVisible || overlay.IsVisible));
            // Answering Não keeps the previous URL in Utility.
            await OnMain(() => Assert.Equal(device.Url, Utility.KdsServerUrl));

            // Trying again confirms again: with the URL mended, it saves.
            await OnMain(() => Click(confirm));
            await device.Until(() => warning.IsVisible, "the warning card again");
            // Here Sim is looked up inside the warning card, not on the settings page.
            await OnMain(() => { urlEntry.Text = device.Url; Click(Find<Button>(warning, button => button.Text == "Sim")); });
            await device.UntilShown("toast: As alterações foram salvas com sucesso! < br / >< br / > as alterações entram em vigor imediatamente");
            await OnMain(() => Assert.False(warning.IsVisible || overlay.IsVisible));
        }

        [Fact]
        public async Task WithoutNetworkAReleaseIsRefused()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(1, 1, Item("Burger"))));
            var board = await OnMain(() => Home.Children[0]);
            await device.Until(() => Cards(board).Count == 1, "the order");
            // Connectivity.NetworkAccess reads this variable on every access, so the change
            // applies without a restart.
            Environment.SetEnvironmentVariable("BELVOVIA_DEVICE_NETWORK", "None");

            // Two taps open the quick card, and then its action button asks for the release.
            await OnMain(() => { Tap(Cards(board)[0]); Tap(Cards(board)[0]); Click(Find<NavigationCard>(board).ActionButton); });

            await device.UntilShown("toast: Verifique sua conexão de rede<br />e tente novamente");
            // Nothing reached the server as released.
            Assert.Empty(await device.ServerItems(1));
        }
    }
}
