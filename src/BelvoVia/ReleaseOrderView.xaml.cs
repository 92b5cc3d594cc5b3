/*
 * Shows released orders in a list plus a summary drawer, fed by an OrdersViewModel through events.
 * SetOrderViewModel must be called after construction: it subscribes the handlers and runs the
 * load commands, whose results come back through LoadReleaseOrderHandler and LoadSummaryHandler.
 * Tapping an order fills and pushes one shared OrderDetailView. That view's prepared-order action
 * runs the view model's command, and a status-change event sends the detail view back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BELVOVIA.Resx;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReleaseOrderView : ContentPage
    {
        /// <summary>
        /// Null until SetOrderViewModel runs, so ChangeOrderStaus needs that call first.
        /// </summary>
        private OrdersViewModel OrdersViewModel;
        private OrderDetailView OrderDetailView = new OrderDetailView();
        public ReleaseOrderView()
        {
            InitializeComponent();
            BindingContext = this;
            if (Utility.CurrentDeviceOrientation == ListOrientation.HORIZONTAL) {
                // One column per 200 units of screen size, so a width of 1000 gives 5 columns.
                OrdersList.ColumnSpan = Utility.ScreenWidth / 200;
            } else {
                OrdersList.ColumnSpan = Utility.ScreenHeight / 200;
			}
			// Negative x slides the drawer left so only SummaryButtonOffset stays visible, e.g.
			// width 300 with offset 40 puts x at -260.
			AbsoluteLayout.SetLayoutBounds(SummaryDrawerLayout, new Rectangle((Utility.SummaryDrawerLayoutWidth - Utility.SummaryButtonOffset) * -1, 0, 300, 1));
            OrderDetailView.PreparedOrderListAction += ChangeOrderStaus;
        }

        private void ChangeOrderStaus(OrderModel orderModel, ObservableCollection<OrderDetailModel> selectedItemList)
        {
            OrdersViewModel.OpenPreparedOrderCommand.Execute(new KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>(orderModel, selectedItemList));
        }

        public void SetOrderViewModel(OrdersViewModel ordersViewModel)
        {
            OrdersViewModel = ordersViewModel;
            OrdersViewModel.OnReleasedOrderClickedHandler += OnOrderItemClicked_DataHandler;
            OrdersViewModel.OnOrderStatusChanged += OnOrderStatusChangeHandler;
            OrdersViewModel.LoadSummaryHandler += LoadSummary_DataHandler;
            OrdersViewModel.LoadReleaseOrderHandler += LoadReleaseOrder_DataHandler;

            // Only this command is null-checked; a null summary command would throw.
            OrdersViewModel.GetReleaseOrderDataCommand?.Execute(null);
            OrdersViewModel.GetSummaryDataCommand.Execute(null);
        }

        private void OnOrderStatusChangeHandler(String response)
        {
            OrderDetailView.OnPreviousPageButtonClicked();
        }

        private void LoadReleaseOrder_DataHandler(ObservableCollection<OrderModel> releaseOrdersModel, bool isOpenOrderResponse)
        {
            OrdersList.LoadList(releaseOrdersModel);
        }

        private void OnOrderItemClicked_DataHandler(object obj)
        {
            OpenOrderDetailView(obj);
        }

        private void LoadSummary_DataHandler(ObservableCollection<OrderDetailModel> detailModelList)
        {
            SummaryDrawerLayout.LoadSummaryData(detailModelList);
        }

        public async void OpenOrderDetailView(object obj)
        {
            // A null item opens the detail view with an empty OrderModel.
            OrderModel orderModel = obj == null ? new OrderModel() : (OrderModel)obj;
            OrderDetailView.SetData(orderModel, (Color)Application.Current.Resources["Color5"]);
            await Navigation.PushAsync(OrderDetailView);
        }
    }
}
