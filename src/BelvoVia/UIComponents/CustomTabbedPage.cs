/*
 * TabbedPage that adds a bindable Command property, null by default and TwoWay-bound by default;
 * nothing in this class executes it.
 */
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    public class CustomTabbedPage : TabbedPage
    {

        public static readonly BindableProperty CommandProperty =
           BindableProperty.Create("Command",
                                    typeof(Command),
                                    typeof(CustomTabbedPage),
                                    null,
                                    BindingMode.TwoWay);

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }


        public CustomTabbedPage()
        {

        }
    }
}
