/*
 * Displays released orders in a grid, with an elapsed-time filter bar, a summary drawer and an
 * order detail card overlay. The page binds to itself and gets all its data through an
 * OrdersViewModel. OnAppearing requests released orders and subscribes to the view model's events,
 * and OnDisappearing unsubscribes from them. A loaded order list is sorted newest first and shown,
 * and it then triggers a summary request whose result fills the drawer. A status change raised by
 * the detail view goes back to the view model, whose reply either closes the detail page or hides
 * its loader.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BelvoVia.Model;
using BelvoVia.Services;
using BelvoVia.ViewModel;
using Xamarin.Forms;
using BelvoVia.Helper;
using BelvoVia.Enums;

namespace BelvoVia.Views
{
    public partial class ReleaseOrderView : ContentPage
    {
        /// <summary>
        /// Holds the collection taken at construction from the field-initialized view model, so
        /// calling SetOrderViewModel later does not change which collection the filter buttons use.
        /// </summary>
        public ObservableCollection<ElapsedTimeOptsModel> ElapsedTimeOptsModels { get; set; }
        private OrdersViewModel _ordersViewModel = new OrdersViewModel();
        /// <summary>
        /// One detail view serves the whole page life, and its PreparedOrderListAction is wired
        /// only once, in the constructor.
        /// </summary>
        private readonly OrderDetailView _orderDetailView = new OrderDetailView();
        private readonly ConfigurationService _configurationService = new ConfigurationService();

        public ReleaseOrderView()
        {
            ElapsedTimeOptsModels = _ordersViewModel.ElapsedTimeOptsModels;
            InitializeComponent();
            BindingContext = this;

            if (Utility.CurrentDeviceOrientation == ListOrientation.Horizontal)
            {
                // Allows one column per 200 units of the screen's length along the list, so a
                // width of 1000 gives 5 columns.
                OrdersList.ColumnSpan = Utility.ScreenWidth / 200;
            }
            else
            {
                OrdersList.ColumnSpan = Utility.ScreenHeight / 200;
            }
            // Moves the drawer left by its width minus the button offset, so that only the offset
            // stays on screen: with a width of 300 and an offset of 40, x is -260.
            AbsoluteLayout.SetLayoutBounds(SummaryDrawerLayout, new Rectangle((Utility.SummaryDrawerLayoutWidth - Utility.SummaryButtonOffset) * -1, 0, Utility.SummaryDrawerLayoutWidth, 1));
            _orderDetailView.PreparedOrderListAction += ChangeOrderStatus;
        }

        private void Button_OnPressed(object sender, EventArgs e)
        {
            var newSelected = (ElapsedTimeOptsModel)((Button)sender).CommandParameter;
            var backgroundColor = Application.Current.Resources["Color24"];
            var activeBackgroundColor = Application.Current.Resources["Color25"];
            // The stored filter is this option's position in Utility's option list, not its
            // position in ElapsedTimeOptsModels.
            var newSelectedIndex = Utility.ElapsedTimeFilterReleasedOrdersOptionList.IndexOf(newSelected.OptName);

            // Resets every option to the inactive colour, and then marks only the pressed option
            // as active.
            foreach (var popModel in ElapsedTimeOptsModels)
            {
                popModel.BackgroundColor = (Color)backgroundColor;
            }
            newSelected.BackgroundColor = (Color)activeBackgroundColor;

            // Pressing the option that is already selected only recolours the buttons, with no
            // save and no reload.
            if (Utility.SelectedElapsedTimeFilterReleasedOrdersIndex != newSelectedIndex)
            {
                Utility.SelectedElapsedTimeFilterReleasedOrdersIndex = newSelectedIndex;
                _configurationService.SaveAllConfiguration();
                Utility.KdsServerUrl = Utility.KdsServerUrl;
                _ordersViewModel.GetReleaseOrderDataCommand?.Execute(null);
                Utility.ReleaseOrderIsOpen = true;
            }
        }

        private void ChangeOrderStatus(OrderModel orderModel, ObservableCollection<OrderDetailModel> selectedItemList)
        {
            // The command takes one parameter, so the order and its selected items are packed into
            // a single pair.
            _ordersViewModel.OpenPreparedOrderCommand.Execute(new KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>(orderModel, selectedItemList));
        }

        public void SetOrderViewModel(OrdersViewModel ordersViewModel)
        {
            _ordersViewModel = ordersViewModel;
            // Subscribed once for the page's life, as the pushed detail page needs it while this
            // page is hidden.
            _ordersViewModel.OnOrderStatusChanged += OnOrderStatusChangeHandler;
        }

        private void OnOrderStatusChangeHandler(string response)
        {
            // The match is exact and case-sensitive. Success leaves the detail page, and any other
            // reply keeps that page open and only stops its loader.
            if (response.Equals("Success"))
            {
                _orderDetailView.OnPreviousPageButtonClicked();
            }
            else
            {
                _orderDetailView.SetLoaderVisibility(false);
            }
        }

        private void LoadReleaseOrder_DataHandler(ObservableCollection<OrderModel> releaseOrdersModel, bool isOpenOrderResponse)
        {
            // Sorts a copy, so the collection passed in by the view model keeps its order.
            var orderList = releaseOrdersModel.ToList();

            // Compares y against x to give descending order, so the newest order comes first.
            orderList.Sort((x, y) => y.OrderDateTime.CompareTo(x.OrderDateTime));

            OrdersList.LoadList(orderList);
            // Each list load also requests a fresh summary, which returns through
            // LoadSummary_DataHandler.
            _ordersViewModel.GetSummaryDataCommand.Execute(null);
        }

        private void OnOrderItemClicked_DataHandler(object obj)
        {
            // A null click still opens the card, showing an empty order.
            var orderModel = obj == null ? new OrderModel() : (OrderModel)obj;

            _ordersViewModel.Orders = orderModel;
            _ordersViewModel.DetailView = _orderDetailView;
            // The card binds to the view model and not to the page, so it sees the Orders and
            // DetailView values set just above.
            cardNavigation.BindingContext = this._ordersViewModel;
            OverlayNavigation.IsVisible = true;
            cardNavigation.IsVisible = true;
        }

        private void LoadSummary_DataHandler(ObservableCollection<OrderDetailModel> detailModelList)
        {
            SummaryDrawerLayout.LoadSummaryData(detailModelList);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            OverlayNavigation.IsVisible = false;
            cardNavigation.IsVisible = false;
        }

        private void UpdateVisibility(bool IsCardVisible)
        {
            OverlayNavigation.IsVisible = IsCardVisible;
            cardNavigation.IsVisible = IsCardVisible;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // When offline, no request is made and no handler is added, so the page stays
            // unchanged until it appears again while connected.
            if (Utility.IsConnected)
            {
                Utility.KdsServerUrl = Utility.KdsServerUrl;
                _ordersViewModel.GetReleaseOrderDataCommand?.Execute(null);
                _ordersViewModel.OnReleasedOrderClickedHandler += OnOrderItemClicked_DataHandler;
                _ordersViewModel.LoadSummaryHandler += LoadSummary_DataHandler;
                _ordersViewModel.LoadReleaseOrderHandler += LoadReleaseOrder_DataHandler;
                _ordersViewModel.OnVisibilityStatusChanged += UpdateVisibility;
                Utility.ReleaseOrderIsOpen = true;

                var backgroundColor = Application.Current.Resources["Color24"];
                var activeBackgroundColor = Application.Current.Resources["Color25"];

                foreach (var popModel in ElapsedTimeOptsModels)
                {
                    popModel.BackgroundColor = (Color)backgroundColor;
                }

                // A stored index that is past the option count, such as 4 with 3 options, is reset
                // to 0 and saved before it is used to index.
                if (Utility.SelectedElapsedTimeFilterReleasedOrdersIndex >= ElapsedTimeOptsModels.Count)
                {
                    Utility.SelectedElapsedTimeFilterReleasedOrdersIndex = 0;
                    _configurationService.SaveAllConfiguration();
                }
                ElapsedTimeOptsModels[Utility.SelectedElapsedTimeFilterReleasedOrdersIndex].BackgroundColor = (Color)activeBackgroundColor;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removed whether or not connected, so OnAppearing never adds a handler twice.
            _ordersViewModel.OnReleasedOrderClickedHandler -= OnOrderItemClicked_DataHandler;
            _ordersViewModel.LoadSummaryHandler -= LoadSummary_DataHandler;
            _ordersViewModel.LoadReleaseOrderHandler -= LoadReleaseOrder_DataHandler;
            _ordersViewModel.OnVisibilityStatusChanged -= UpdateVisibility;
            // Hides the card and overlay, so the page comes back without a detail card left open.
            OverlayNavigation.IsVisible = false;
            cardNavigation.IsVisible = false;
        }
    }
}
