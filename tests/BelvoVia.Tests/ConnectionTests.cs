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

        [Fact]
        public async Task TheConnectionIsWatchedAndItsLossShownAndHeard()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start();
            var indicator = await OnMain(() => Main.FindByName<FontImageSource>("IndicatorView"));
            await device.Until(() => indicator.Color == Color.MediumSpringGreen, "the connected colour");
            Assert.Contains("sound: BeepConnected.wav", device.Lines);

            device.StopServer();

            await device.Until(() => indicator.Color == Color.Red, "the disconnected colour", 30);
            await device.UntilShown("sound: BeepDisconnected.wav");
            // Not configured in this run and unreachable: the next check shows Settings.
            await device.Until(() => Home.CurrentPage == Settings, "the settings tab", 30);
        }

        [Fact]
        public async Task AServerFoundByTheScanIsConfiguredAndSaved()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(configured: false, port: 5050);

            await device.UntilShown("toast: Servidor KDS configurado: http://127.0.0.1:5050", 30);
            await OnMain(() =>
            {
                Assert.Equal("http://127.0.0.1:5050", Utility.KdsServerUrl);
                Assert.True(Utility.ConfiguredServer);
                Assert.Equal("http://127.0.0.1:5050", SettingsView.StaticEntryServerUrl.Text);
            });
            Assert.Equal("http://127.0.0.1:5050", Xamarin.Essentials.Preferences.Get("KDSUrlServer", null));
            await device.Until(() => BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration").Wait().KdsServerUrl == "http://127.0.0.1:5050", "the saved URL");
        }

        [Fact]
        public async Task WithNoServerOnTheNetworkTheScanSaysSo()
        {
            if (await Isolated.Enter(this)) return;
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
                Assert.Equal(device.Url, Find<Entry>(Settings, entry => entry.Text?.StartsWith("http") == true).Text);
                Find<BindableRadioGroup>(Settings).Children.OfType<RadioButton>().ElementAt(2).IsChecked = true;
                var printers = Find<Picker>(Settings);
                Assert.Equal(new[] { "Cozinha", "Bar" }, printers.ItemsSource.Cast<string>());
                printers.SelectedIndex = 1;
                Find<CheckBox>(Settings).IsChecked = true;
                Click(Find<Button>(Settings, button => button.Text == "Sim" && button.Parent.Parent is StackLayout));
            });

            Assert.Contains("sound: Beep3.wav", device.Lines);
            await device.UntilShown("toast: As alterações foram salvas com sucesso! < br / >< br / > as alterações entram em vigor imediatamente");
            await OnMain(() =>
            {
                Assert.False(Find<Grid>(Settings, grid => grid.Children.OfType<LoadingIndicator>().Any()).IsVisible);
                Assert.Equal("Beep3.wav", Utility.SelectedSound);
                Assert.Equal(1, Utility.SelectedRemotePrintersAvailableId);
                Assert.True(Utility.SelectedRemotePrinterEnabled);
            });
            var saved = await BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration");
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
            var overlay = await OnMain(() => Find<Grid>(Settings, grid => grid.Children.OfType<LoadingIndicator>().Any()));

            var urlEntry = await OnMain(() => Find<Entry>(Settings, entry => entry.Text?.StartsWith("http") == true));
            var confirm = await OnMain(() => Find<Button>(Settings, button => button.Text == "Sim" && button.Parent.Parent is StackLayout));

            await OnMain(() => { urlEntry.Text = "http://127.0.0.1:9"; Click(confirm); });
            await device.Until(() => warning.IsVisible && overlay.IsVisible, "the warning card over the overlay");
            await OnMain(() => Click(Find<Button>(warning, button => button.Text == "Não")));
            await OnMain(() => Assert.False(warning.IsVisible || overlay.IsVisible));
            await OnMain(() => Assert.Equal(device.Url, Utility.KdsServerUrl));

            // Trying again confirms again: with the URL mended, it saves.
            await OnMain(() => Click(confirm));
            await device.Until(() => warning.IsVisible, "the warning card again");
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
            Environment.SetEnvironmentVariable("BELVOVIA_DEVICE_NETWORK", "None");

            await OnMain(() => { Tap(Cards(board)[0]); Tap(Cards(board)[0]); Click(Find<NavigationCard>(board).ActionButton); });

            await device.UntilShown("toast: Verifique sua conexão de rede<br />e tente novamente");
            Assert.Empty(await device.ServerItems(1));
        }
    }
}
