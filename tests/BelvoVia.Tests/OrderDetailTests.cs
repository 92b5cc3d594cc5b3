/*
 * Drives the order detail page, reached from the quick card's detail button, covering ticking
 * rows, the release or reopen button, and how the page reports a failed release. OpenDetail waits
 * for the order's card on the given tab, taps it, opens the detail and waits until
 * DetailNavigation shows an OrderDetailView. The tests then find rows by content through RowBox
 * and labels by text through Text, and after a successful action they expect to land back on
 * HomeView.
 */
using System.Linq;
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
    public class OrderDetailTests
    {
        /// <summary>
        /// Tab 0 holds open orders and tab 1 released ones.
        /// </summary>
        private static Page Board(int tab) => Home.Children[tab];

        /// <summary>
        /// The quick card's detail button, from a tap on the order's card (two on an open one).
        /// </summary>
        private static async Task<OrderDetailView> OpenDetail(TestDevice device, int tab, int code, int taps)
        {
            await device.Until(() => Cards(Board(tab)).Any(card => Order(card).OrderCode == code), $"order {code}");
            await OnMain(() =>
            {
                var card = Cards(Board(tab)).Single(c => Order(c).OrderCode == code);
                // An open order needs two taps, the first putting it in production, while a
                // released one opens its card on one tap.
                for (int i = 0; i < taps; i++) Tap(card);
                Click(Find<NavigationCard>(Board(tab)).DetailButton);
            });
            // The detail page is pushed on DetailNavigation, so its current page is awaited before
            // the cast.
            await device.Until(() => DetailNavigation.CurrentPage is OrderDetailView, "the detail page");
            return await OnMain(() => (OrderDetailView)DetailNavigation.CurrentPage);
        }

        /// <summary>
        /// Single fails unless exactly one row has that content, so item names in a test must
        /// differ.
        /// </summary>
        private static CheckBox RowBox(OrderDetailView detail, string content) =>
            Rows(Find<ListView>(detail)).Where(row => ((OrderDetailModel)row.BindingContext).Content == content)
                .Select(row => Find<CheckBox>(row.View)).Single();

        /// <summary>
        /// First throws when no label has the text, so a missing text fails the test at the lookup.
        /// </summary>
        private static Label Text(Page page, string text) => page.Descendants().OfType<Label>().First(label => label.Text == text);

        [Fact]
        public async Task TickedItemsOfAnOpenOrderAreReleasedAndPrinted()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(7, 2, Item("Burger", 2), Item("Fries"), Item("Soda"))),
                Printers("Cozinha"), config: config => config.SelectedRemotePrinterEnabled = true);
            await device.Until(() => Utility.RemotePrintersAvailable.Count == 1, "the printer");
            var detail = await OpenDetail(device, 0, 7, 2);

            await OnMain(() =>
            {
                Assert.NotNull(Text(detail, "7"));
                Assert.NotNull(Text(detail, "Cliente 7"));
                // Cozinha is the only printer the server offers here.
                Assert.NotNull(Text(detail, "Cozinha"));
                Assert.NotNull(Text(detail, "Comanda/Mesa:"));
                Assert.Equal(Resource("Color5"), detail.BackgroundColor);
                Assert.Equal(Resource("Color6"), Find<Frame>(detail, frame => frame.Content is CustomLabel label && label.Text == "Abrir").BackgroundColor);
                RowBox(detail, "Burger").IsChecked = true;
                RowBox(detail, "Soda").IsChecked = true;
                // 2 is the number of ticked rows, Burger and Soda.
                Assert.Equal("2", Find<CustomLabel>(detail, label => label.IsSet(Label.TextProperty) && label.Text == "2").Text);
                Click(detail.Descendants().OfType<Button>().Single());
                // The loader runs as soon as the button is clicked, before the server answers.
                Assert.True(Find<ActivityIndicator>(detail).IsRunning);
            });

            await device.Until(() => DetailNavigation.CurrentPage is HomeView, "back on the board");
            // Only the ticked items are released, yet the print line still lists every item of the
            // order, Fries included.
            Assert.Equal(new[] { "Burger", "Soda" }, await device.ServerItems(1));
            Assert.Contains("print: Cozinha, order 7: 2 Burger, 1 Fries, 1 Soda", device.Lines);
            Assert.Contains("toast: Impressão", device.Lines);
        }

        [Fact]
        public async Task AReleaseTheServerCannotTakeIsReportedAndTheDetailStays()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(11, 1, Item("Burger"))));
            var detail = await OpenDetail(device, 0, 11, 2);
            // With the server stopped, the release below has nowhere to go.
            device.StopServer();

            await OnMain(() => { RowBox(detail, "Burger").IsChecked = true; Click(detail.Descendants().OfType<Button>().Single()); });

            await device.UntilShown("toast: Opa, alguma coisa deu errado! < br / >Por favor, contacte seu Administrador");
            await device.Until(() => !Find<ActivityIndicator>(detail).IsRunning, "the loader hidden");
            // On failure the detail page stays current instead of returning to the board.
            await OnMain(() => Assert.Same(detail, DetailNavigation.CurrentPage));
        }

        [Fact]
        public async Task TickingAComboHeaderTicksItsComboAndTickAllTicksEveryRow()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(8, 1,
                Item("Mini Burger", comboId: 7, comboName: "Combo Kids"),
                Item("Juice", comboId: 7, comboName: "Combo Kids"),
                Item("Tea"))));
            var detail = await OpenDetail(device, 0, 8, 2);
            var order = await OnMain(() => (OrderModel)detail.BindingContext);
            var tickAll = await OnMain(() => Find<CheckBox>(detail));

            await OnMain(() => RowBox(detail, "Combo Kids").IsChecked = true);
            await OnMain(() =>
            {
                // Ticking the header ticks it and both combo items, while Tea stays clear.
                Assert.Equal(new[] { true, true, true, false }, order.OrderDetailList.Select(item => item.IsChecked));
                // SelectedItemCount counts the header row as well: three of four rows are ticked.
                Assert.Equal(3, order.SelectedItemCount);
                Assert.False(tickAll.IsChecked);
                tickAll.IsChecked = true;
                Assert.All(order.OrderDetailList, item => Assert.True(item.IsChecked));
                Assert.Equal(4, order.SelectedItemCount);
                // Unticking one row clears tick-all but keeps the others ticked.
                RowBox(detail, "Tea").IsChecked = false;
                Assert.False(tickAll.IsChecked);
                Assert.Equal(3, order.SelectedItemCount);
                tickAll.IsChecked = false;
                // Tick-all is already off after Tea was cleared, so setting it off again leaves
                // the other three rows ticked.
                Assert.Equal(3, order.SelectedItemCount);
            });
        }

        [Fact]
        public async Task WithNothingTickedTheReleaseButtonIsDisabled()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(9, 1, Item("Burger"))));
            var detail = await OpenDetail(device, 0, 9, 2);
            var button = await OnMain(() => detail.Descendants().OfType<Button>().Single());

            await OnMain(() => Click(button));
            // Half a second allows for any request the click might have sent.
            await Task.Delay(500);

            await OnMain(() => Assert.False(button.IsEnabled));
            // No item update reached the server, and the button only turns on once a row is
            // ticked.
            Assert.DoesNotContain(device.Lines, line => line.StartsWith("server: PUT /api/OrderItem"));
            await OnMain(() => RowBox(detail, "Burger").IsChecked = true);
            await OnMain(() => Assert.True(button.IsEnabled));
        }

        [Fact]
        public async Task TickedItemsOfAReleasedOrderAreReopened()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(10, 20,
                Item("Salad", status: 1, releasedMinutesAgo: 5), Item("Soup", status: 1, releasedMinutesAgo: 5))));
            // The released board on tab 1 is selected before order 10's card is looked for there.
            await OnMain(() => Home.SelectItem(1));
            var detail = await OpenDetail(device, 1, 10, 1);

            await OnMain(() =>
            {
                Assert.NotNull(Text(detail, "RELEASED"));
                RowBox(detail, "Soup").IsChecked = true;
                Click(detail.Descendants().OfType<Button>().Single());
            });

            await device.Until(() => DetailNavigation.CurrentPage is HomeView, "back on the board");
            // The reopened Soup is listed as open (0), and Salad stays released (1).
            Assert.Equal(new[] { "Soup" }, await device.ServerItems(0));
            Assert.Equal(new[] { "Salad" }, await device.ServerItems(1));
        }
    }
}
