/*
 * Checks, through the TestDevice helpers, what the app sets up when it starts: the menu and tab
 * pages, screen metrics and resources, the configuration restored from the cache together with the
 * printer list fetched from the seeded server, the fallback for a saved filter index that is out
 * of range, and the menu's navigation. Each test first hands itself to Isolated.Enter, then starts
 * a device that is disposed when the test ends. Checks that touch app objects run through OnMain,
 * and the waits poll either app state or the lines the app writes to the console.
 */
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using BelvoVia.Enums;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.Views;
using Xamarin.Forms;
using Xunit;
using static BelvoVia.Tests.TestDevice;

namespace BelvoVia.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task StartBuildsTheMenuAndHomeTabsForTheScreen()
        {
            // Outside the isolated load context, this call runs this same test there and returns
            // true, so the outer run stops here; inside that context it returns false and the body
            // below runs.
            if (await Isolated.Enter(this)) return;
            // The density reaches the app through an environment variable that Start sets before
            // the launch.
            await using var device = await Start(density: "2");

            // Waits for the console line the app writes when the first tab appears.
            await device.UntilShown("page: Reabrir pedido");
            await OnMain(() =>
            {
                Assert.IsType<MasterPage>(Main.Master);
                // The three tabs, in this order: index 1 is the released board and index 2 is
                // settings, as the other tests rely on.
                Assert.Equal(new[] { typeof(OpenOrderView), typeof(ReleaseOrderView), typeof(SettingsView) },
                    Home.Children.Select(page => page.GetType()));
                Assert.Same(Home.Children[0], Home.CurrentPage);
                // 1280x800 pixels at density 2: a 640x400 landscape screen.
                Assert.Equal(640, Utility.ScreenWidth);
                Assert.Equal(ListOrientation.Horizontal, Utility.CurrentDeviceOrientation);
                Assert.Equal(Color.FromHex("#64A346"), Resource("OpenOrderColor"));
                Assert.Equal("v. 1.0", Main.Master.FindByName<Label>("kdsVersion").Text);
            });
        }

        [Fact]
        public async Task SavedConfigurationIsRestoredAndThePrinterListRefreshed()
        {
            if (await Isolated.Enter(this)) return;
            // The saved list holds a stale "Antiga" printer while the server offers "Cozinha" and
            // "Bar"; the check at the end expects the saved list to hold the server's two.
            await using var device = await Start(printers: Printers("Cozinha", "Bar"), config: config =>
            {
                config.SelectedSoundListId = 2;
                config.SelectedRemotePrinterId = 1;
                config.SelectedRemotePrinterEnabled = true;
                config.SelectedElapsedTimeFilterReleasedOrdersIndex = 3;
                config.PrinterOptsAvailable.Add(new PrinterModel { Name = "Antiga" });
            });

            // A count of 2 shows the list came from the server and not from the single saved
            // entry.
            await device.Until(() => Utility.RemotePrintersAvailable.Count == 2, "printers from the server");
            await OnMain(() =>
            {
                // The URL comes back from the saved configuration, which Start filled with this
                // device's server.
                Assert.Equal(device.Url, Utility.KdsServerUrl);
                Assert.Equal(2, Utility.SoundListSelectedId);
                Assert.True(Utility.SelectedRemotePrinterEnabled);
                Assert.Equal(1, Utility.SelectedRemotePrintersAvailableId);
                Assert.Equal(3, Utility.SelectedElapsedTimeFilterReleasedOrdersIndex);
            });
            // The released board asks with the restored filter, whose button is the active one.
            await device.Until(() => Utility.IsConnected, "connected");
            // Selecting the second tab shows the released board, which sends the query awaited
            // below.
            await OnMain(() => Home.SelectItem(1));
            // Index 3 from the saved configuration shows up as TimeRangeView=180, with MonitorCode
            // 0 from Start's default configuration.
            await device.UntilShown("server: GET /api/Order/GetOrders/Query?KitchenStatus=1&MonitorCode=0&TimeRangeView=180");
            // ElapsedTimeOptsModels[3] is the same index 3 that was saved, and its background must
            // match the Color25 resource.
            await device.Until(() => ((ReleaseOrderView)Home.Children[1]).ElapsedTimeOptsModels[3].BackgroundColor == Resource("Color25"), "the 3h button active");
            // Reads the configuration back from the key Start wrote, to see what the app saved
            // after the refresh.
            var saved = await BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration");
            Assert.Equal(new[] { "Cozinha", "Bar" }, saved.PrinterOptsAvailable.Select(p => p.Name));
            Assert.Equal(2, saved.SelectedSoundListId);
        }

        [Fact]
        public async Task ASavedFilterIndexPastTheOptionsFallsBackToTheFirst()
        {
            if (await Isolated.Enter(this)) return;
            // Index 7 lies past the filter options, so the app has to pick another one.
            await using var device = await Start(config: config => config.SelectedElapsedTimeFilterReleasedOrdersIndex = 7);

            await device.Until(() => Utility.GetReleaseOrders != null, "endpoints built");
            // The first option yields TimeRangeView=30, compared with 180 for index 3 in the test
            // above.
            await OnMain(() => Assert.EndsWith("TimeRangeView=30", Utility.GetReleaseOrders));
            // Wait blocks on the cache read inside the main-thread condition, and polling goes on
            // until the app has written index 0 back.
            await device.Until(() => BlobCache.UserAccount.GetObject<ConfigurationModel>("kds_configuration").Wait()
                .SelectedElapsedTimeFilterReleasedOrdersIndex == 0, "the fallback saved");
        }

        [Fact]
        public async Task MenuEntriesPickTabsAndOpenAboutAndTerms()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start();
            await device.UntilShown("page: Reabrir pedido");
            // The master page's ListView holds the menu; setting its SelectedItem stands in for
            // picking an entry.
            var menu = await OnMain(() => ((MasterPage)Main.Master).ListView);
            var entries = await OnMain(() => menu.ItemsSource.Cast<MasterPageItem>().ToList());

            // Entries 1 and 2 switch the Home tabs; entries 3 and 4 push pages on the app's
            // NavigationPage instead.
            await OnMain(() => menu.SelectedItem = entries[1]);
            await device.UntilShown("page: LIBERAR PEDIDO");
            await OnMain(() => menu.SelectedItem = entries[2]);
            await device.UntilShown("page: Configurações");
            await OnMain(() => Assert.Same(Home.Children[2], Home.CurrentPage));

            await OnMain(() => menu.SelectedItem = entries[3]);
            await device.Until(() => Application.Current.MainPage.Navigation.NavigationStack.Last() is AboutView, "About page");
            // Popping About first leaves Terms as the page on top once the next entry is picked.
            await OnMain(() => Application.Current.MainPage.Navigation.PopAsync());
            await OnMain(() => menu.SelectedItem = entries[4]);
            await device.Until(() => Application.Current.MainPage.Navigation.NavigationStack.Last() is TermsAndConditionView, "Terms page");
            // The menu selection ends up cleared after the page is pushed.
            await OnMain(() => Assert.Null(menu.SelectedItem));
        }
    }
}
