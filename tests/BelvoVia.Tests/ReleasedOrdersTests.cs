/*
 * Drives the released-orders board at tab 1. It covers which released orders fall inside the saved
 * time filter, their order and colours, and changing the filter. It also covers reopening an order
 * from its quick card, which sends it back to the open list on the server. Order 23 is still open
 * and never shows here.
 */
using System;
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
    public class ReleasedOrdersTests
    {
        private static ReleaseOrderView Board => (ReleaseOrderView)Home.Children[1];

        [Fact]
        public async Task ReleasedOrdersWithinTheSavedFilterShowNewestFirstAndReopen()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(
                Order(20, 90, Item("Salad", status: 1, releasedMinutesAgo: 45)),
                Order(21, 60, Item("Soup", status: 1, releasedMinutesAgo: 10)),
                Order(22, 200, Item("Cake", status: 1, releasedMinutesAgo: 150)),
                Order(23, 5, Item("Tea")),
                Order(24, 2, Item("Pie", status: 1, releasedMinutesAgo: 1)),
                // An item with no name in a combo: the order can't be mapped and is left out.
                Order(25, 3, Item(null, status: 1, releasedMinutesAgo: 2, comboId: 4, comboName: "Combo"))),
                config: config => config.SelectedElapsedTimeFilterReleasedOrdersIndex = 1);
            await device.UntilShown("page: Reabrir pedido");

            await OnMain(() => Home.SelectItem(1));
            // Index 1 is the one-hour filter: orders 24, 21 and 20 were released 1, 10 and 45
            // minutes ago, while order 22, released 150 minutes ago, falls outside it.
            await device.Until(() => Cards(Board).Count == 3, "orders released within 1h");
            await OnMain(() =>
            {
                // Newest release first.
                Assert.Equal(new[] { 24, 21, 20 }, Cards(Board).Select(card => Order(card).OrderCode));
                // Late from 6 minutes on: the order placed 2 minutes ago is not.
                Assert.Equal(Resource("Color18"), Order(Cards(Board)[0]).BackColor);
                // Order 21 was placed 60 minutes ago, so it is late.
                Assert.Equal(Resource("Color19"), Order(Cards(Board)[1]).BackColor);
                // The saved filter's button is highlighted and the others are not.
                Assert.Equal(Resource("Color25"), Board.ElapsedTimeOptsModels[1].BackgroundColor);
                Assert.Equal(Resource("Color24"), Board.ElapsedTimeOptsModels[0].BackgroundColor);
                // Index 3 is the three-hour filter, and the request below asks for
                // TimeRangeView=180 minutes with KitchenStatus 1 and MonitorCode 0.
                var threeHours = Find<Button>(Board, button => button.CommandParameter == Board.ElapsedTimeOptsModels[3]);
                ((IButtonController)threeHours).SendPressed();
            });
            await device.Until(() => Cards(Board).Count == 4, "orders released within 3h");
            Assert.Contains($"server: GET /api/Order/GetOrders/Query?KitchenStatus=1&MonitorCode=0&TimeRangeView=180", device.Lines);
            // The new choice is kept in Utility as the selected filter index.
            await OnMain(() => Assert.Equal(3, Utility.SelectedElapsedTimeFilterReleasedOrdersIndex));

            // On this board one tap opens the quick card.
            await OnMain(() => Tap(Cards(Board).Single(card => Order(card).OrderCode == 22)));
            var card = await OnMain(() => Find<NavigationCard>(Board));
            await OnMain(() =>
            {
                Assert.True(card.IsVisible);
                Assert.Equal("Reabrir pedido", card.ActionButton.Text);
                Click(card.ActionButton);
            });
            await device.Until(() => !card.IsVisible, "the card closed");
            // After reopening, Cake is listed among the server's open items.
            await device.UntilServerLists(0, "Cake");
            await device.Until(() => Cards(Board).All(card => Order(card).OrderCode != 22), "the reopened order left the released board");
        }
    }
}
