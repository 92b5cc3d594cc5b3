/*
 * Shows open orders in a grid sorted oldest first, with a summary drawer that peeks in from the
 * left edge and a card overlay for a chosen order. SetOrderViewModel must run before the page
 * appears. On appearing, the page asks the view model for open orders and subscribes to its
 * events. A loaded list refreshes the grid and average time, then requests the summary for the
 * drawer. Releasing prepared items from the shared detail view runs the view model's release
 * command, whose result closes the detail view or hides its loader.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BelvoVia.Enums;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.ViewModel;
using Xamarin.Forms;
using System;
using BelvoVia.UIComponents;
using Utility = BelvoVia.Helper.Utility;

namespace BelvoVia.Views
{
    public partial class OpenOrderView : ContentPage
    {
        #region ViewModel Object
        /// <summary>
        /// Set through SetOrderViewModel and dereferenced by OnAppearing and OnDisappearing, so it
        /// must be set before the page is first shown.
        /// </summary>
        private OrdersViewModel _ordersViewModel;
        #endregion ViewModel object

        #region Variable
        /// <summary>
        /// Bound from the page itself, since the constructor makes the page its own binding
        /// context; assigning through this property refreshes the bound text.
        /// </summary>
        public string AverageTimeOrders
        {
            get { return _averageTimeOrders; }
            set
            {
                _averageTimeOrders = value;
                OnPropertyChanged(nameof(AverageTimeOrders));
            }
        }
        private string _averageTimeOrders = "";
        public bool IsFirstTime;
        public OrderModel Orders { get; set; }
        /// <summary>
        /// One detail view is created with the page and reused for every order opened; the
        /// constructor subscribes to it once.
        /// </summary>
        public OrderDetailView _orderDetailView = new OrderDetailView();
        #endregion Variable

        #region Constructor
        public OpenOrderView()
        {
            InitializeComponent();
             BindingContext = this;
             IsFirstTime = true;
             // Column count is one screen dimension, chosen by orientation, divided by 200, e.g. a
             // width of 1200 gives 6 columns.
             if (Utility.CurrentDeviceOrientation == ListOrientation.Horizontal)
             {
                 OrdersList.ColumnSpan =
                     Utility.ScreenWidth / 200;
             }
             else
             {
                 OrdersList.ColumnSpan =
                     Utility.ScreenHeight / 200;
             }

             // Negative X pushes the drawer off the left edge so that only SummaryButtonOffset
             // stays visible; Y and height are proportional (0 and 1), width is SummaryDrawerLayoutWidth.
             AbsoluteLayout.SetLayoutBounds(SummaryDrawerLayout,
                 new Rectangle(
                     ((Utility.SummaryDrawerLayoutWidth-Utility.SummaryButtonOffset) * -1), 0, Utility.SummaryDrawerLayoutWidth, 1));

             _orderDetailView.PreparedOrderListAction += ChangeOrderStatus;
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// Runs when the detail view reports its prepared items. It hides the card and overlay,
        /// then passes the order and items as one pair to the release command, whose outcome
        /// returns through OnOrderStatusChangeHandler.
        /// </summary>
        private void ChangeOrderStatus(OrderModel orderModel,
            ObservableCollection<OrderDetailModel> preparedItemList)
        {
            OverlayNavigation.IsVisible = false;
            cardNavigation.IsVisible = false;
            _ordersViewModel.ReleasePreparedOrderCommand.Execute(new KeyValuePair<OrderModel,ObservableCollection<OrderDetailModel>>(orderModel,preparedItemList));
        }

        public void SetOrderViewModel(OrdersViewModel ordersViewModel)
        {
            _ordersViewModel = ordersViewModel;
            // Writes the backing field, so no property change is raised; the bound text updates on
            // the next list load.
            _averageTimeOrders = ordersViewModel.AverageTimeOrders;
            // Subscribed once for the page's life, and not on appearing: the pushed detail page
            // hides this page, and the handler must still bring it back.
            _ordersViewModel.OnOrderStatusChanged += OnOrderStatusChangeHandler;
        }

        private void OnOrderStatusChangeHandler(string response)
        {
            // Only the exact string Success sends the detail view back; any other response just
            // hides its loader.
            if (response.Equals("Success"))
            {
                _orderDetailView.OnPreviousPageButtonClicked();
            }
            else
            {
                _orderDetailView.SetLoaderVisibility(false);
            }          
        }

        private void LoadSummary_DataHandler(ObservableCollection<OrderDetailModel> detailModelList)
        {
            SummaryDrawerLayout.LoadSummaryData(detailModelList);
        }

        private void OrdersViewModel_LoadDataHandler(ObservableCollection<OrderModel> ordersModel, bool isReleaseOrderResponse)
        {
            // Sorts a copy by OrderDateTime, oldest first, leaving the view model's collection in
            // its own order.
            var list = ordersModel.ToList();
            list.Sort((x, y) => x.OrderDateTime.CompareTo(y.OrderDateTime));            
            OrdersList.LoadList(list);
            AverageTimeOrders = _ordersViewModel.AverageTimeOrders;
            IsFirstTime = false;
            // The summary is requested after every list load; its data returns through
            // LoadSummaryHandler to the drawer.
            _ordersViewModel.GetSummaryDataCommand.Execute(null);
        }

        private void OnOrderItemClicked_DataHandler(object obj)
        {
            // A null item opens the card with an empty OrderModel; any other object must be an
            // OrderModel or the cast throws.
            OrderModel orderModel = obj == null ? new OrderModel() : (OrderModel)obj;
            _ordersViewModel.Orders = orderModel;
            _ordersViewModel.DetailView = _orderDetailView;
            cardNavigation.BindingContext = _ordersViewModel;
            OverlayNavigation.IsVisible = true;
            cardNavigation.IsVisible = true;
        }
        #endregion Private Methods

        #region OnEvents
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            OverlayNavigation.IsVisible = false;
            cardNavigation.IsVisible = false;
        }

        /// <summary>
        /// Raised by the view model through OnVisibilityStatusChanged; the overlay and card always
        /// share one visibility.
        /// </summary>
        private void UpdateVisibility(bool IsCardVisible)
        {
            OverlayNavigation.IsVisible = IsCardVisible;
            cardNavigation.IsVisible = IsCardVisible;
        }
        #endregion OnEvents

        #region  PageLifeCycle
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Offline, nothing is fetched and no handlers are added, so the list keeps what it
            // showed before.
            if (Utility.IsConnected)
            {
                _ordersViewModel.GetOpenOrdersCommand.Execute(null);
                IsFirstTime = false;

                #region Event Registration
                _ordersViewModel.OnOpenOrderClickedHandler += OnOrderItemClicked_DataHandler;
                _ordersViewModel.LoadSummaryHandler += LoadSummary_DataHandler;
                _ordersViewModel.LoadOpenOrdersHandler += OrdersViewModel_LoadDataHandler;
                _ordersViewModel.OnVisibilityStatusChanged += UpdateVisibility;
                #endregion Event Registration

                Utility.ReleaseOrderIsOpen = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            #region Event Removal
            // Handlers are removed whether or not connected, so a connection lost while the page
            // was shown leaves none behind to be added twice.
            _ordersViewModel.LoadOpenOrdersHandler -= OrdersViewModel_LoadDataHandler;
            _ordersViewModel.OnOpenOrderClickedHandler -= OnOrderItemClicked_DataHandler;
            _ordersViewModel.LoadSummaryHandler -= LoadSummary_DataHandler;
            _ordersViewModel.OnVisibilityStatusChanged -= UpdateVisibility;
            #endregion Event Removal
            // Closes any open card so the page comes back showing only the list.
            OverlayNavigation.IsVisible = false;
            cardNavigation.IsVisible = false;
        }
        #endregion PageLifeCycle
    }
}
