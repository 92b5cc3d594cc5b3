/*
 * Shows the open-orders page. It sizes the order list's columns from the screen orientation and
 * places the summary drawer mostly off-screen. Its data comes from an OrdersViewModel that is
 * supplied later through SetOrderViewModel, which subscribes to the view model's events and
 * requests the open orders. Each load refreshes the list and then requests summary data for the
 * drawer. Tapping an order pushes one reused OrderDetailView, and releasing prepared items there
 * is passed back to the view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

namespace BELVOVIA
{
    [XamlFilePath("Views\\OpenOrderView.xaml")]
    public partial class OpenOrderView : ContentPage
    {
        /// <summary>
        /// Stays null until SetOrderViewModel runs, and the load and release handlers use it, so
        /// that call must come first.
        /// </summary>
        OrdersViewModel OrdersViewModel;
        bool IsFirstTime = true;
        /// <summary>
        /// A single detail page serves every order; its release event is subscribed once, in the
        /// constructor.
        /// </summary>
        private OrderDetailView OrderDetailView = new OrderDetailView();
        public OpenOrderView()
        {
            InitializeComponent();

            BindingContext = this;

            //Set Column span Based on Current Orientation
            if (Utility.CurrentDeviceOrientation == ListOrientation.HORIZONTAL)
            {
                // One column per 200 units of width, so a width of 1000 gives 5 columns.
                OrdersList.ColumnSpan = Utility.ScreenWidth / 200;
            }
            else
            {
                OrdersList.ColumnSpan = Utility.ScreenHeight / 200;
            }

            //Set Summary Drawer Layout Bounds
            AbsoluteLayout.SetLayoutBounds(SummaryDrawerLayout, new Rectangle((Utility.SummaryDrawerLayoutWidth - Utility.SummaryButtonOffset) * -1, 0, 300, 1));

            OrderDetailView.PreparedOrderListAction += ChangeOrderStaus;
        }

        private void ChangeOrderStaus(OrderModel orderModel, ObservableCollection<OrderDetailModel> preparedItemList)
        {
            OrdersViewModel.ReleasePreparedOrderCommand.Execute(new System.Collections.Generic.KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>(orderModel, preparedItemList));
        }

        public void SetOrderViewModel(OrdersViewModel ordersViewModel)
        {
            OrdersViewModel = ordersViewModel;
            OrdersViewModel.LoadOpenOrdersHandler += OrdersViewModel_LoadDataHandler;
            OrdersViewModel.OnOpenOrderClickedHandler += OnOrderItemClicked_DataHandler;
            OrdersViewModel.LoadSummaryHandler += LoadSummary_DataHandler;
            OrdersViewModel.OnOrderStatusChanged += OnOrderStatusChangeHandler;
            // The handlers are attached before the fetch so the first response reaches them;
            // calling this method twice would attach them again.
            OrdersViewModel.GetOpenOrdersCommand.Execute(null);
        }

        private void OnOrderStatusChangeHandler(string response)
        {
            OrderDetailView.OnPreviousPageButtonClicked();
        }

        private void LoadSummary_DataHandler(ObservableCollection<OrderDetailModel> detailModelList)
        {
            SummaryDrawerLayout.LoadSummaryData(detailModelList);
        }

        private void OrdersViewModel_LoadDataHandler(ObservableCollection<OrderModel> ordersModel,bool isReleaseOrderResponse)
        {
            // The first load or a release response replaces the whole list, while later loads
            // append each order.
            if (IsFirstTime || isReleaseOrderResponse)
            {
                OrdersList.LoadList(ordersModel);
                IsFirstTime = false;
            }
            else
            {
                foreach(OrderModel item in ordersModel)
                    OrdersList.AddElementToList(item);
            }
            // Summary data is requested after every load, so the drawer keeps pace with the list.
            OrdersViewModel.GetSummaryDataCommand.Execute(null);
        }
        private void OnOrderItemClicked_DataHandler(object obj)
        {
            OpenOrderDetailView(obj);
        }
        public async void OpenOrderDetailView(object obj)
        {
            // A null argument opens the detail page with an empty OrderModel.
            OrderModel orderModel = obj == null ? new OrderModel() : (OrderModel)obj;
            OrderDetailView.SetData(orderModel, (Color)Application.Current.Resources["Color5"]);
            
            await Navigation.PushAsync(OrderDetailView);
        }
    }
}
