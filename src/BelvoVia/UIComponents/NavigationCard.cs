using System;
using BelvoVia.Enums;
using BelvoVia.Resx;
using BelvoVia.ViewModel;
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    /// <summary>
    /// The quick-action card a board shows over its orders. Its BindingContext is the board's
    /// OrdersViewModel, whose Orders is the order it acts on: ButtonText releases an open order or
    /// reopens a released one, and the detail button opens the order's DetailView.
    /// </summary>
    public class NavigationCard : ContentView
    {
        public static readonly BindableProperty ButtonTextProperty =
            BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(NavigationCard), AppResources.RELEASE_ORDER_VIEW,
                propertyChanged: (bindable, oldValue, newValue) => ((NavigationCard)bindable).ActionButton.Text = (string)newValue);

        public NavigationCard()
        {
            ActionButton = new Button { Text = ButtonText };
            ActionButton.Clicked += OnActionButtonClicked;
            DetailButton = new Button { Text = AppResources.ORDER_DETAIL_VIEW };
            DetailButton.Clicked += OnDetailButtonClicked;
            Content = new Frame
            {
                CornerRadius = 10,
                Padding = 20,
                Content = new StackLayout { Spacing = 15, Children = { ActionButton, DetailButton } }
            };
        }

        public Button ActionButton { get; }

        public Button DetailButton { get; }

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        private OrdersViewModel ViewModel => BindingContext as OrdersViewModel;

        private void OnActionButtonClicked(object sender, EventArgs e)
        {
            if (ViewModel.Orders.OrderType == OrderType.Open)
                ViewModel.QuickReleaseOrders(ViewModel.Orders);
            else
                ViewModel.QuickOpenOrders(ViewModel.Orders);
        }

        private async void OnDetailButtonClicked(object sender, EventArgs e)
        {
            var viewModel = ViewModel;
            viewModel.DetailView.SetData(viewModel.Orders, (Color)Application.Current.Resources["Color5"]);
            viewModel.VisibilityStatus(false);
            await Navigation.PushAsync(viewModel.DetailView);
        }
    }
}
