/*
 * Keeps an open-order list, a released-order list and a summary of open items, and moves chosen
 * order items between the two lists once the order service confirms a status change. GetOpenOrders
 * polls the service at once and then every 20 seconds, replaces the open list with what the
 * service returns, and announces only newly added orders, with a sound. Opening or releasing posts
 * the chosen items, and the response callback runs on the UI thread. It moves either the whole
 * order or just those items, rebuilds the summary and raises OnOrderStatusChanged. Views get the
 * collections through the events.
 */
using BELVOVIA.Models;
using Plugin.SimpleAudioPlayer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BELVOVIA
{
    public class OrdersViewModel
    {
        /// <summary>
        /// Bound by the view. ReleasePreparedOrderCommand and OpenPreparedOrderCommand take a pair
        /// of the order card and the items chosen from it.
        /// </summary>
        public ICommand GetOpenOrdersCommand, GetSummaryDataCommand, GetReleaseOrderDataCommand,
            ReleasePreparedOrderCommand, OpenPreparedOrderCommand;

        private IOrderService OrderService = ServiceFactory.Instance.GetOrderService();

        /// <summary>
        /// Stays null until the first successful poll. Each successful poll then replaces it with
        /// the collection the service returns.
        /// </summary>
        private ObservableCollection<OrderModel> OpenOrdersModelList;

        /// <summary>
        /// Starts empty and is filled only by release responses in this class. The same instance is
        /// handed out on every call, so later changes reach the view in place.
        /// </summary>
        private ObservableCollection<OrderModel> ReleaseOrdersModelList = new ObservableCollection<OrderModel>();

        /// <summary>
        /// Null until GetSummaryData runs with open orders loaded. After that the same instance is
        /// cleared and refilled.
        /// </summary>
        private ObservableCollection<OrderDetailModel> SummaryDataList;

        /// <summary>
        /// Holds the Content of each plain row already grouped during one summary rebuild.
        /// </summary>
        private List<String> OrdersItemNameList = new List<string>();

        /// <summary>
        /// Set on newly polled orders and copied onto cards built for either list, so every tap
        /// goes through OnCellTappedCommand.
        /// </summary>
        private Command CellTappedCommand;

        /// <summary>
        /// Lets the polling timer start only once.
        /// </summary>
        private bool IsFirstTime = true;

        /// <summary>
        /// The flag is true when raised after a status-change response, with the whole open list.
        /// It is false when raised by polling, with only the newly added orders.
        /// </summary>
        public delegate void LoadOpenOrdersEvent(ObservableCollection<OrderModel> ordersModel, bool isReleaseOrderResponse);

        /// <summary>
        /// The flag is true after a status-change response and false when the view asks through
        /// GetReleaseOrderDataCommand.
        /// </summary>
        public delegate void LoadReleaseOrderEvent(ObservableCollection<OrderModel> releaseOrdersModel, bool isOpenOrderResponse);

        public delegate void LoadSummaryEvent(ObservableCollection<OrderDetailModel> detailModelList);

        public delegate void OnOrderClickedEvent(Object obj);

        public delegate void PostOrderStatusEvent(String response);

        public event LoadOpenOrdersEvent LoadOpenOrdersHandler;

        public event LoadSummaryEvent LoadSummaryHandler;

        public event LoadReleaseOrderEvent LoadReleaseOrderHandler;

        public event OnOrderClickedEvent OnOpenOrderClickedHandler;

        public event OnOrderClickedEvent OnReleasedOrderClickedHandler;

        public event PostOrderStatusEvent OnOrderStatusChanged;



        /// <summary>
        /// Nothing is loaded here. Data arrives only when a view executes the commands.
        /// </summary>
        public OrdersViewModel()
        {
            this.GetOpenOrdersCommand = new Command(GetOpenOrders);
            this.GetSummaryDataCommand = new Command(GetSummaryData);
            this.GetReleaseOrderDataCommand = new Command(GetReleaseOrders);
            this.ReleasePreparedOrderCommand = new Command<KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>>
                (ReleasePreparedOrder);
            this.OpenPreparedOrderCommand = new Command<KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>>(OpenPreparedOrder);
            this.CellTappedCommand = new Command(OnCellTappedCommand);
        }

        /// <summary>
        /// Sends the selected items back to open status. The pair is handed to the response
        /// callback so it knows what was sent.
        /// </summary>
        private void OpenPreparedOrder(KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                OrderModel selectedOrderModel = keyValuePair.Key;

                ObservableCollection<OrderDetailModel> orderDetailsList = keyValuePair.Value;

                // The lambda captures the pair, so the response knows which card and items it
                // concerns.
                OrderService.PostItemStatus(selectedOrderModel.OrderId, (int)OrderType.OPEN,
                                                    orderDetailsList, response => OpenPreparedOrderResponse(response, keyValuePair));
            }
            else
            {
                DependencyService.Get<ToastMessage>().Show(Resx.AppResources.CHECK_NETWORK);
            }
        }

        /// <summary>
        /// Runs on the UI thread because it mutates collections bound to the screen. It reads the
        /// pair of its own request, so overlapping requests each move their own items.
        /// </summary>
        private void OpenPreparedOrderResponse(String response, KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                if (response.Equals("Success"))
                {

                    OrderModel selectedOrderModel = keyValuePair.Key;

                    ObservableCollection<OrderDetailModel> orderDetailsList = keyValuePair.Value;

                    // Looks for an open card with the same OrderId to merge into. The result is
                    // null when the order has no card in the open list.
                    OrderModel existingOpenOrderModel = OpenOrdersModelList.SingleOrDefault(x => x.OrderId == selectedOrderModel.OrderId);

                    // Only the counts are compared. A card with 3 items and 3 chosen moves as a
                    // whole. With 2 chosen, those 2 are split off and the card stays.
                    if (selectedOrderModel.OrderDetailList.Count == orderDetailsList.Count)
                    {
                        // Counterpart of the "REMOVE" call in the release path, made when the
                        // whole order returns to open.
                        OrderService.UpdateOrderIDList(selectedOrderModel.OrderId, "ADD");

                        ReleaseOrdersModelList.Remove(selectedOrderModel);

                        if (existingOpenOrderModel != null)
                        {
                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                existingOpenOrderModel.OrderDetailList.Add(detailModel);
                            }
                        }
                        else
                        {
                            OrderModel modelForReleaseView = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.OPEN);

                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                modelForReleaseView.OrderDetailList.Add(detailModel);
                            }
                            OpenOrdersModelList.Add(modelForReleaseView);

                            // The open handler is raised only when a new card was added. Items
                            // merged into an existing card show up through its own detail list.
                            LoadOpenOrdersHandler?.Invoke(OpenOrdersModelList, true);
                        }

                        // Raised in the whole-order case so the view drops the removed card.
                        LoadReleaseOrderHandler?.Invoke(ReleaseOrdersModelList, true);
                    }
                    else
                    {
                        // Partial case: the chosen items leave the released card, which stays in
                        // the release list with the rest.
                        foreach (OrderDetailModel detailModel in orderDetailsList)
                        {
                            selectedOrderModel.OrderDetailList.Remove(detailModel);
                        }

                        if (existingOpenOrderModel == null)
                        {
                            OrderModel modelForReleaseView = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.OPEN);

                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                modelForReleaseView.OrderDetailList.Add(detailModel);
                            }

                            OpenOrdersModelList.Add(modelForReleaseView);

                            LoadOpenOrdersHandler?.Invoke(OpenOrdersModelList, true);
                        }
                        else
                        {
                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                existingOpenOrderModel.OrderDetailList.Add(detailModel);
                            }
                        }
                    }

                    // Rebuilds the summary from the changed open list. This does nothing if the
                    // summary was never requested.
                    UpdateSummaryData();

                    OnOrderStatusChanged?.Invoke(response);
                }
                else
                {
                    // Any response other than "Success" leaves both lists as they were.
                    DependencyService.Get<ToastMessage>().Show(Resx.AppResources.SOMETHING_WENT_WRONG);
                }
            });
        }


        private void ReleasePreparedOrder(KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                OrderModel selectedOrderModel = keyValuePair.Key;

                ObservableCollection<OrderDetailModel> orderDetailsList = keyValuePair.Value;

                OrderService.PostItemStatus(selectedOrderModel.OrderId, (int)OrderType.RELEASE,
                                                    orderDetailsList, response => ReleasePreparedOrderResponse(response, keyValuePair));
            }
            else
            {
                DependencyService.Get<ToastMessage>().Show(Resx.AppResources.CHECK_NETWORK);
            }
        }

        /// <summary>
        /// Mirror of OpenPreparedOrderResponse for moving items from open to released. It runs on
        /// the UI thread and uses the pair of its own request.
        /// </summary>
        private void ReleasePreparedOrderResponse(String response, KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                if (response.Equals("Success"))
                {

                    OrderModel selectedOrderModel = keyValuePair.Key;

                    ObservableCollection<OrderDetailModel> orderDetailsList = keyValuePair.Value;

                    OrderModel existingReleaseOrderModel = ReleaseOrdersModelList.SingleOrDefault(x => x.OrderId == selectedOrderModel.OrderId);

                    if (selectedOrderModel.OrderDetailList.Count == orderDetailsList.Count)
                    {
                        // The whole order leaves the open list, so its ElapsedTimer is disposed
                        // first.
                        selectedOrderModel.ElapsedTimer.Dispose();

                        OrderService.UpdateOrderIDList(selectedOrderModel.OrderId, "REMOVE");

                        OpenOrdersModelList.Remove(selectedOrderModel);

                        if (existingReleaseOrderModel != null)
                        {
                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                existingReleaseOrderModel.OrderDetailList.Add(detailModel);
                            }
                        }
                        else
                        {
                            OrderModel modelForReleaseView = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.RELEASE);

                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                modelForReleaseView.OrderDetailList.Add(detailModel);
                            }

                            ReleaseOrdersModelList.Add(modelForReleaseView);

                            LoadReleaseOrderHandler?.Invoke(ReleaseOrdersModelList, true);
                        }

                        // In the whole-order case the open handler always gets the shortened list.
                        // The release handler fires only when a new released card was created.
                        LoadOpenOrdersHandler?.Invoke(OpenOrdersModelList, true);
                    }
                    else
                    {
                        // Partial case: the chosen items leave the open card, which stays open
                        // with the remaining items.
                        foreach (OrderDetailModel detailModel in orderDetailsList)
                        {
                            selectedOrderModel.OrderDetailList.Remove(detailModel);
                        }

                        if (existingReleaseOrderModel == null)
                        {
                            OrderModel modelForReleaseView = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.RELEASE);

                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                modelForReleaseView.OrderDetailList.Add(detailModel);
                            }

                            ReleaseOrdersModelList.Add(modelForReleaseView);

                            LoadReleaseOrderHandler?.Invoke(ReleaseOrdersModelList, true);
                        }
                        else
                        {
                            foreach (OrderDetailModel detailModel in orderDetailsList)
                            {
                                existingReleaseOrderModel.OrderDetailList.Add(detailModel);
                            }
                        }
                    }

                    UpdateSummaryData();

                    OnOrderStatusChanged?.Invoke(response);
                }
                else
                {
                    DependencyService.Get<ToastMessage>().Show(Resx.AppResources.SOMETHING_WENT_WRONG);
                }
            });
        }


        /// <summary>
        /// Makes no service call. It hands over the local release list with the flag false.
        /// </summary>
        private void GetReleaseOrders(object obj)
        {
            LoadReleaseOrderHandler?.Invoke(ReleaseOrdersModelList, false);
        }

        private void GetSummaryData()
        {

            // Works only once, after open orders have loaded. Later calls do nothing, and updates
            // come from UpdateSummaryData on the same collection.
            if (OpenOrdersModelList != null && SummaryDataList == null)
            {
                SummaryDataList = new ObservableCollection<OrderDetailModel>();

                UpdateSummaryData();

                LoadSummaryHandler?.Invoke(SummaryDataList);
            }

        }

        /// <summary>
        /// Rows whose Comment is "--" are grouped by Content. Any other row is listed on its own.
        /// Example: open details A("--"), B("no ice"), A("--") give A with Count 2 at index 0 and B
        /// with Count 1 at index 1. The detail models themselves get Count and BGColor, so those
        /// values also show on the order cards.
        /// </summary>
        private void UpdateSummaryData()
        {
            // Nothing to rebuild until the summary has been requested once.
            if (SummaryDataList == null)
            {
                return;
            }

            OrdersItemNameList.Clear();

            SummaryDataList.Clear();

            foreach (OrderModel orderModel in OpenOrdersModelList)
            {

                foreach (OrderDetailModel orderDetailModel in orderModel.OrderDetailList)
                {

                    if (!orderDetailModel.Comment.Equals("--"))
                    {
                        SummaryDataList.Add(orderDetailModel);
                        orderDetailModel.Count = 1;
                        // Stripes by position in the summary: even indexes get the lighter colour,
                        // odd ones the darker.
                        orderDetailModel.BGColor = (SummaryDataList.IndexOf(orderDetailModel) % 2) == 0 ? Color.FromHex("#f8f8f8") : Color.FromHex("#b8b8b8");
                        continue;
                    }

                    // A commented row never adds its Content here. A later plain row with the same
                    // Content therefore still starts its own group.
                    if (!OrdersItemNameList.Contains(orderDetailModel.Content))
                    {
                        OrdersItemNameList.Add(orderDetailModel.Content);

                        SummaryDataList.Add(orderDetailModel);

                        orderDetailModel.Count = 1;
                        orderDetailModel.BGColor = (SummaryDataList.IndexOf(orderDetailModel) % 2) == 0 ? Color.FromHex("#f8f8f8") : Color.FromHex("#b8b8b8");

                    }
                    else
                    {
                        // The match is the first plain row with the same Content; commented rows
                        // keep their own count.
                        OrderDetailModel existingOrderModel = SummaryDataList.FirstOrDefault(x => x.Content.Equals(orderDetailModel.Content) && x.Comment.Equals("--"));
                        existingOrderModel.Count = existingOrderModel.Count + 1;
                    }
                }
            }
        }


        /// <summary>
        /// When offline, nothing happens: no request and no timer start. The next call retries.
        /// </summary>
        private void GetOpenOrders()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                if (IsFirstTime)
                {
                    // Fires every 20000 ms (20 s) on a background thread and calls GetOpenOrders
                    // again. It is kept only in this local variable.
                    System.Timers.Timer ElapsedTime = new System.Timers.Timer();
                    ElapsedTime.Interval = 20000;
                    ElapsedTime.Elapsed += ElapsedTime_EventHandler;
                    ElapsedTime.Start();
                    IsFirstTime = false;
                }
                OrderService.GetAllOrders(OpenOrdersResponse);
            }
        }

        private void ElapsedTime_EventHandler(Object sender, System.Timers.ElapsedEventArgs e)
        {
            GetOpenOrders();
        }


        private void OpenOrdersResponse(String status, ObservableCollection<OrderModel> ordersModel,
            ObservableCollection<OrderModel> recentlyAddedOrders)
        {
            // A status other than "Success" is ignored, and the previous open list stays.
            if (status.Equals("Success"))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Only new orders are given the tap command here. Cards built later copy it
                    // from their source order.
                    foreach (OrderModel orderModel in recentlyAddedOrders)
                    {
                        orderModel.OnCellTapped = CellTappedCommand;
                    }

                    OpenOrdersModelList = ordersModel;

                    if (recentlyAddedOrders.Count > 0)
                    {
                        // The view gets only the new orders. The sound plays once per poll that
                        // brings any, not once per order.
                        LoadOpenOrdersHandler?.Invoke(recentlyAddedOrders, false);

                        ISimpleAudioPlayer audioPlayer = CrossSimpleAudioPlayer.Current;
                        audioPlayer.Load(Utility.SelectedSound);
                        audioPlayer.Play();
                    }
                });
            }
        }


        private void OnCellTappedCommand(Object obj)
        {
            // The tapped object is taken as an OrderModel, and its OrderType picks which click
            // event is raised.
            if ((obj as OrderModel).OrderType == OrderType.OPEN)
            {
                OnOpenOrderClickedHandler?.Invoke(obj);
            }
            else
            {
                OnReleasedOrderClickedHandler?.Invoke(obj);
            }
        }

        /// <summary>
        /// Builds an empty card for either list, carrying over the source order's id, comment,
        /// times and tap command. Callers then add the moved items.
        /// </summary>
        private OrderModel CreateOrderModelForReleaseView(OrderModel selectedOrderModel, OrderType orderType)
        {
            OrderModel orderModel = new OrderModel();

            orderModel.OrderId = selectedOrderModel.OrderId;

            if (orderType == OrderType.OPEN)
            {
                // Only open cards get a fresh running stopwatch. Released cards get none and use
                // the other background colour.
                orderModel.ElapsedStopwatch = new Stopwatch();
                orderModel.ElapsedStopwatch.Start();

                orderModel.BackColor = (Color)Application.Current.Resources["Color6"];
            }
            else
            {
                orderModel.BackColor = (Color)Application.Current.Resources["Color7"];
            }

            orderModel.Comment = selectedOrderModel.Comment;
            orderModel.HasComment = selectedOrderModel.HasComment;
            orderModel.OrderTime = selectedOrderModel.OrderTime;
            orderModel.SelectedItemCount = 0;
            orderModel.OrderType = orderType;
            orderModel.OnCellTapped = selectedOrderModel.OnCellTapped;
            orderModel.OrderDetailList = new ObservableCollection<OrderDetailModel>();
            orderModel.TimeElapsed = selectedOrderModel.TimeElapsed;

            return orderModel;
        }
    }
}
