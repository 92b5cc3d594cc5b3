/*
 * Checks, through the Android renderers, that a label gets its font file and no left padding, that
 * the tab bar height is scaled by the density passed to Start, and that an order card's pressed
 * ripple is RosyBrown.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Widget;
using BelvoVia.Helper;
using BelvoVia.UIComponents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static BelvoVia.Tests.TestDevice;

namespace BelvoVia.Tests
{
    public class AndroidHeadTests
    {
        [Fact]
        public async Task RenderersSetFontsTabBarHeightAndCardPressColours()
        {
            if (await Isolated.Enter(this)) return;
            await using var device = await Start(new System.Text.Json.Nodes.JsonArray(Order(1, 1, Item("Burger"))), density: "1.5");
            var board = await OnMain(() => Home.Children[0]);
            await device.Until(() => Cards(board).Count == 1, "the order");

            await OnMain(() =>
            {
                var averageLabel = board.FindByName<CustomLabel>("AverageTimeLabel");
                var text = ((LabelRenderer)Platform.GetRenderer(averageLabel)).Control;
                Assert.Equal("fonts/OpenSans-Light.ttf", text.Typeface.Path);
                Assert.Equal(0, text.PaddingLeft);
                // At density 1.5, 56 becomes 84 pixels; the int cast drops any fraction.
                Assert.Equal((int)(56 * 1.5), Utility.TabBarHeight);
                // The press colour is read from the RippleDrawable that the card's renderer sets
                // as its background.
                var ripple = (RippleDrawable)Platform.GetRenderer(Find<RippleStackLayout>(Cards(board)[0])).View.Background;
                Assert.Equal(Color.RosyBrown.ToAndroid().ToArgb(), ripple.Color.DefaultColor);
            });
        }
    }
}
