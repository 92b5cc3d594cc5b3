/*
 * Drives the open-orders board at tab 0, with its quick card and summary drawer, against orders
 * seeded on the test server. It covers which orders show and in what order, card colours as time
 * passes, and polling that picks up changes made by another client. It also covers how items
 * become card lines, the two taps that start production and then open the quick card, a release
 * that prints before it updates the server, and per-name totals in the drawer. Card finds an
 * order's card by code and fails unless exactly one card matches.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.UIComponents;
using BelvoVia.Views;
using Xamarin.Forms;
using Xunit;
using static BelvoVia.Tests.TestDevice;

namespace BelvoVia.Tests
{
    public class OpenOrdersTests
    {
        private static OpenOrderView Board => (OpenOrderView)Home.Children[0];

        private static OrdersListViewCell Card(int code) => Cards(Board).Single(card => Order(card).OrderCode == code);

        [Fact]
        public async Task TheBoardShowsThisMonitorsOpenOrdersOldestFirstAndPollsThem()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(1, 3, Item("Burger", 2)),
                Order(2, 8, Item("Pizza")),
                Order(3, 1, Item("Soda")),
                Order(4, 2, Item("Tea", monitor: 1)),
                Order(5, 30, Item("Salad", status: 1, releasedMinutesAgo: 20))), config: config => config.SelectedSoundListId = 1);

            // Only three of the five orders show: order 4's item is for monitor 1, and order 5's
            // item is already released (status 1).
            await device.Until(() => Cards(Board).Count == 3, "three open orders");
            await OnMain(() =>
            {
                // Oldest first: order 2 was placed 8 minutes ago, order 1 3 minutes ago and order
                // 3 1 minute ago.
                Assert.Equal(new[] { 2, 1, 3 }, Cards(Board).Select(card => Order(card).OrderCode));
                // 1280 is the stub display's default width; 1280 / 200 is 6 in integer division,
                // so the board expects six columns.
                Assert.Equal(1280 / 200, ((Grid)((ScrollView)Find<StaggeredListView>(Board).Content).Content).ColumnDefinitions.Count);
                // 00:10:00 matches order 5, the only released order in the data, which was placed
                // 30 minutes ago and released 20 minutes ago.
                Assert.Equal("00:10:00", Board.FindByName<Label>("AverageTimeValue").Text);
            });
            // Sound list id 1 plays Beep2.wav, just as index 2 plays Beep3.wav in the settings
            // test.
            Assert.Contains("sound: Beep2.wav", device.Lines);

            // Each card's time ticks each second; after 5 minutes the card turns late.
            await device.Until(() => Order(Card(2)).TimeElapsed.StartsWith("00:08:"), "elapsed time of order 2");
            await OnMain(() =>
            {
                // Order 2 is past 5 minutes, so it is late; order 1, at about 3 minutes, keeps the
                // open colour.
                Assert.Equal(Resource("ToLateOrderColor"), Order(Card(2)).BackColor);
                Assert.Equal(Resource("OpenOrderColor"), Order(Card(1)).BackColor);
            });

            // Another monitor releases order 2 and reopens order 5: as many orders as before, one
            // of them new, so the new-order beep sounds again.
            using (var client = new HttpClient())
            {
                // KitchenStatus 1 on order 2's first and only item releases it on the server.
                var body = $"{{\"Items\":[{{\"Id\":\"{Order(Card(2)).OrderDetailList[0].Id}\",\"KitchenStatus\":1}}]}}";
                await client.PutAsync($"{device.Url}/api/OrderItem/UpdateItems/{Order(Card(2)).OrderId}",
                    new StringContent(body, Encoding.UTF8, "application/json"));
                // ServerOrders takes the kitchen status to list, and order 5 is found among the
                // released ones (1).
                var salad = (await device.ServerOrders(1)).Single(order => (int)order["Code"] == 5);
                // KitchenStatus 0 sends the salad back to open.
                body = $"{{\"Items\":[{{\"Id\":\"{salad["Items"][0]["Id"]}\",\"KitchenStatus\":0}}]}}";
                await client.PutAsync($"{device.Url}/api/OrderItem/UpdateItems/{salad["Id"]}",
                    new StringContent(body, Encoding.UTF8, "application/json"));
            }
            // Order 5, placed 30 minutes ago, now leads the board; up to 30 seconds are allowed
            // for the next poll.
            await device.Until(() => Cards(Board).Select(card => Order(card).OrderCode).SequenceEqual(new[] { 5, 1, 3 }),
                "the next poll drops the released order and shows the reopened one", 30);
            // Two in total: the first at start-up, and one more for order 5.
            Assert.Equal(2, device.Count("sound: Beep2.wav"));
        }

        [Fact]
        public async Task ItemsMapToCardLinesWithComboHeadersAndCancellations()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(1, 1,
                    Item("Mini Burger", comboId: 7, comboName: "Combo Kids"),
                    Item("Juice", comboId: 7, comboName: "Combo Kids"),
                    Item("Pizza", comboId: 8, comboName: " pizza "),
                    Item("Soda", canceled: true),
                    Item("Fries", canceled: true, observation: "sem sal"),
                    Item("Tea", observation: "quente"))));

            await device.Until(() => Cards(Board).Count == 1, "the order");
            await OnMain(() =>
            {
                var lines = Order(Card(1)).OrderDetailList;
                // Combo 7's two items get a Combo Kids header row before them, while combo 8 adds
                // no header, so seven rows come from six items.
                Assert.Equal(new[] { "Combo Kids", "Mini Burger", "Juice", "Pizza", "Soda", "Fries", "Tea" }, lines.Select(l => l.Content));
                Assert.Equal(new[] { true, false, false, false, false, false, false }, lines.Select(l => l.IsCombo));
                // From the fifth row on come the canceled Soda, the canceled Fries with its note,
                // and Tea's plain note.
                Assert.Equal(new[] { "    CANCELADO ", " CANCELADO - sem sal", "quente" }, lines.Skip(4).Select(l => l.Comment));
                // Canceled rows are red and the rest grey, and Pizza, which has no note, hides its
                // comment.
                Assert.Equal(Color.FromHex("#d62727"), lines[5].BgColor);
                Assert.Equal(Color.FromHex("#898989"), lines[6].BgColor);
                Assert.False(lines[3].IsCommentVisible);
            });
        }

        [Fact]
        public async Task AFirstTapPutsAnOrderInProduction()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(1, 10, Item("Burger"))));
            await device.Until(() => Cards(Board).Count == 1, "the order");

            await OnMain(() => Tap(Card(1)));

            // The colour changes within the tap itself; the PUT to the server is then waited for.
            await OnMain(() => Assert.Equal(Resource("InProductionOrderColor"), Order(Card(1)).BackColor));
            await device.Until(() => device.Lines.Contains($"server: PUT /api/Order/UpdateProductionStatus/{Order(Card(1)).OrderId}"), "the production PUT");
            // ServerOrders(0) lists open orders, and the one seeded order now carries InProduction
            // true.
            Assert.True((bool)(await device.ServerOrders(0))[0]["InProduction"]);
            // Late, but in production: the card keeps the production colour as it ticks.
            await device.Until(() => Order(Card(1)).TimeElapsed.StartsWith("00:10:"), "a tick");
            await OnMain(() => Assert.Equal(Resource("InProductionOrderColor"), Order(Card(1)).BackColor));
        }

        [Fact]
        public async Task ASecondTapOpensTheQuickCardThatReleasesTheOrderAfterPrinting()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(1, 2, Item("Burger", 2), Item("Fries")), Order(2, 1, Item("Soda"))),
                Printers("Cozinha", "Bar"), config: config => config.SelectedRemotePrinterEnabled = true);
            await device.Until(() => Cards(Board).Count == 2 && Utility.RemotePrintersAvailable.Count == 2, "orders and printers");
            var card = await OnMain(() => Find<NavigationCard>(Board));
            // The dim layer is the BoxView with a gesture recognizer, and tapping it closes the
            // quick card.
            var dim = await OnMain(() => Find<BoxView>(Board, box => box.GestureRecognizers.Count > 0));

            // Of the two taps, the first puts order 2 in production and the second opens its quick
            // card.
            await OnMain(() => { Tap(Card(2)); Tap(Card(2)); });
            await OnMain(() => Assert.True(card.IsVisible && dim.IsVisible));
            await OnMain(() => ((TapGestureRecognizer)dim.GestureRecognizers[0]).SendTapped(dim));
            await OnMain(() => Assert.False(card.IsVisible || dim.IsVisible));

            await OnMain(() => { Tap(Card(1)); Tap(Card(1)); });
            await OnMain(() => Assert.Equal("LIBERAR PEDIDO", card.ActionButton.Text));
            await OnMain(() => Click(card.ActionButton));

            await device.Until(() => Cards(Board).Count == 1, "the released order leaves the board");
            await device.Until(() => !card.IsVisible, "the card closed");
            Assert.Equal(new[] { "Burger", "Fries" }, await device.ServerItems(1));
            // The print line lists all of order 1's items with their quantities and must come
            // before the first item update sent to the server; FindIndex gives -1 when a line is
            // absent, which the check rejects.
            var print = device.Lines.ToList().FindIndex(line => line.StartsWith("print: Cozinha, order 1: 2 Burger, 1 Fries"));
            Assert.True(print >= 0 && print < device.Lines.ToList().FindIndex(line => line.StartsWith("server: PUT /api/OrderItem/UpdateItems/")));
            Assert.Contains("toast: Impressão", device.Lines);
        }

        [Fact]
        public async Task TheSummaryDrawerSumsOpenItemsByName()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(1, 2, Item("Burger", 2), Item("Fries", observation: "sem sal")),
                Order(2, 1, Item("Burger"), Item("Fries"), Item("Fries"))));
            await device.Until(() => Cards(Board).Count == 2, "the orders");
            var drawer = await OnMain(() => Find<SummaryDrawer>(Board));
            var rows = await OnMain(() => Find<ListView>(drawer).ItemsSource.Cast<OrderDetailModel>().ToList());

            // The second plain Fries adds to the plain row, not to the commented one before it.
            Assert.Equal(new[] { "3 Burger ", "1 Fries sem sal", "2 Fries " }, rows.Select(r => $"{r.Count} {r.Content} {r.Comment}"));
            await OnMain(() =>
            {
                // The date label shows today as the day and short month in the current culture.
                Assert.Equal(DateTime.Now.ToString("dd/MMM"), drawer.FindByName<Label>("DateLabel").Text);
                Click(Find<Button>(drawer));
            });
            // Open means a TranslationX of 300 less Utility.SummaryButtonOffset; closing brings it
            // back to 0.
            await device.Until(() => drawer.TranslationX == 300 - Utility.SummaryButtonOffset, "the drawer open");
            await OnMain(() => Click(Find<Button>(drawer)));
            await device.Until(() => drawer.TranslationX == 0, "the drawer closed");
        }
    }
}
