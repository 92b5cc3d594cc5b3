/*
 * Keeps the open-order and released-order card lists of an order screen in step with the server,
 * and reports every change to the view through events. The first GetOpenOrders call starts a
 * 20-second timer that polls again. Each successful poll replaces the open list, plays an alert
 * when an unseen order arrives, and rebuilds the item summary. The open and release commands post
 * the chosen detail items; on success their responses move those items between the two lists on
 * the main thread, and they move the whole card when every item was chosen. Released orders
 * fetched from the server go straight to the view, while the locally held release list only gets
 * cards built by those moves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using BelvoVia.Effects;
using BelvoVia.Enums;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.Resx;
using BelvoVia.Services;
using BelvoVia.Services.Rest;
using BelvoVia.Views;
using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelvoVia.ViewModel
{
    /// <summary>
    /// Declares no property-change interface: results reach the view only through the events below,
    /// and callers run the public command fields.
    /// </summary>
    public class OrdersViewModel
    {
        /// <summary>
        /// Public fields rather than properties; the constructor assigns each one, and the
        /// quick-release and quick-open methods run the two item-status commands directly.
        /// </summary>
        public ICommand GetOpenOrdersCommand;
        public ICommand GetSummaryDataCommand;
        public ICommand GetReleaseOrderDataCommand;
        public ICommand ReleasePreparedOrderCommand;
        public ICommand OpenPreparedOrderCommand;

        /// <summary>
        /// Open cards. Null until the first successful poll or an open post response, and swapped
        /// for the server's collection on every successful poll, which replaces any cards the move
        /// handlers changed locally.
        /// </summary>
        private ObservableCollection<OrderModel> _openOrdersModelList;
        /// <summary>
        /// Copy of the open list as of the previous poll, used only to decide whether a recently
        /// added order is new; null means no poll has completed.
        /// </summary>
        private ObservableCollection<OrderModel> _openOrdersModelListBkp;
        private readonly Command _cellTappedCommand;

        public OrderModel Orders;


        private readonly IOrderService _orderService = ServiceFactory.Instance.GetOrderService();
        /// <summary>
        /// Release cards built locally by the move handlers; it is never replaced, and the list
        /// fetched by GetReleaseOrders is not stored here.
        /// </summary>
        private readonly ObservableCollection<OrderModel> _releaseOrdersModelList = new ObservableCollection<OrderModel>();
        private ObservableCollection<OrderDetailModel> _summaryDataList = new ObservableCollection<OrderDetailModel>();
        /// <summary>
        /// Content values that already have an uncommented summary row during the current
        /// UpdateSummaryData pass.
        /// </summary>
        private readonly List<string> _ordersItemNameList = new List<string>();
        public OrderDetailView DetailView;
        /// <summary>
        /// Makes sure only one polling timer is ever started.
        /// </summary>
        private bool _isFirstTime = true;

        public OrdersViewModel()
        {
            GetOpenOrdersCommand = new Command(GetOpenOrders);
            GetSummaryDataCommand = new Command(GetSummaryData);
            GetReleaseOrderDataCommand = new Command(GetReleaseOrders);
            ReleasePreparedOrderCommand = new Command<KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>>(ReleasePreparedOrder);
            OpenPreparedOrderCommand = new Command<KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>>(OpenPreparedOrder);
            _cellTappedCommand = new Command(OnCellTappedCommand);
            // Read once, when the view model is created.
            ElapsedTimeOptsModels = _orderService.GetElapsedTimeOpts();
        }
        public ObservableCollection<ElapsedTimeOptsModel> ElapsedTimeOptsModels { get; set; }

        #region Events

        public event LoadOpenOrdersEvent LoadOpenOrdersHandler;

        public event LoadSummaryEvent LoadSummaryHandler;

        public event LoadReleaseOrderEvent LoadReleaseOrderHandler;

        public event OnOrderClickedEvent OnOpenOrderClickedHandler;

        public event OnOrderClickedEvent OnReleasedOrderClickedHandler;

        public event PostOrderStatusEvent OnOrderStatusChanged;
        public event VisibilityStatusEvent OnVisibilityStatusChanged;
        #endregion

        #region Methods

        /// <summary>
        /// Posts status 0 for the chosen items of a released card; without internet it only shows a
        /// toast and posts nothing.
        /// </summary>
        private void OpenPreparedOrder(KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
		    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
		    {
                var orderId = keyValuePair.Key.OrderId;
                var orderDetailList = keyValuePair.Value;
                // Each post hands its own pair to its response, so a second post before the first
                // response arrives moves the right items.
                _orderService.PostItemStatus(orderId, 0, orderDetailList, response => OpenPreparedOrderResponse(response, keyValuePair));
		    }
		    else
		    {
                DependencyService.Get<IToastMessage>().Show(AppResources.CHECK_NETWORK);
            }
        }

        private void OpenPreparedOrderResponse(string response, KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Any response other than "Success" changes no list, but OnOrderStatusChanged is
                // still raised below.
                if (response.Equals("Success"))
                {
                    // Created when no poll has succeeded yet, so the moved items have somewhere to
                    // go.
                    _openOrdersModelList = _openOrdersModelList ?? new ObservableCollection<OrderModel>();
                    var selectedOrderModel = keyValuePair.Key;
                    var orderDetailList = keyValuePair.Value;
                    // SingleOrDefault expects at most one open card per OrderCode and throws if it
                    // finds more.
                    var openOrderModel = _openOrdersModelList?.SingleOrDefault(x => x.OrderCode == selectedOrderModel.OrderCode);
                    // Equal counts mean every item of the released card was chosen, so the whole
                    // card moves. For example, choosing 3 of 3 items takes this branch, while 2 of
                    // 3 takes the else branch and leaves a release card with 1 item.
                    if (selectedOrderModel.OrderDetailList.Count == orderDetailList.Count)
                    {
                        // Whole-card moves tell the service to add the id, and the whole-card
                        // release move tells it to remove the id; partial moves leave that list
                        // alone.
                        _orderService.UpdateOrderIdList(selectedOrderModel.OrderId, "ADD");
                        var data = _releaseOrdersModelList?.FirstOrDefault(x => x.OrderCode == selectedOrderModel.OrderCode);
                        // If no card matches, Remove(null) finds nothing and the list is
                        // unchanged.
                        _releaseOrdersModelList?.Remove(data);
                        if (openOrderModel != null)
                        {
                            foreach (var item in orderDetailList)
                            {
                                openOrderModel.OrderDetailList.Add(item);
                            }
                        }
                        else
                        {
                            var orderModel = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.Open);
                            foreach (var item in orderDetailList)
                            {
                                orderModel.OrderDetailList.Add(item);
                            }
                            _openOrdersModelList.Add(orderModel);
                        }
                        // Empties the list that came in the pair after its items were copied; the
                        // source card's own detail list is not touched in this branch.
                        orderDetailList.Clear();
                        // Raised with true, so the view can tell a post response from a poll.
                        LoadOpenOrdersHandler?.Invoke(_openOrdersModelList, true);
                    }
                    else
                    {
                        // Partial move: the chosen items leave the source card, which stays in the
                        // release list with its remaining items.
                        foreach (var item in orderDetailList)
                        {
                            selectedOrderModel.OrderDetailList.Remove(item);
                        }

                        if (openOrderModel == null)
                        {
                            var orderModel = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.Open);
                            foreach (var item in orderDetailList)
                            {
                                orderModel.OrderDetailList.Add(item);
                            }
                            _openOrdersModelList.Add(orderModel);
                        }
                        else
                        {
                            foreach (var item in orderDetailList)
                            {
                                openOrderModel.OrderDetailList.Add(item);
                            }
                        }
                    }

                    // Item moves change the open list, and the summary is built from that list, so
                    // it is rebuilt here.
                    UpdateSummaryData();
                }
                else
                {
                    DependencyService.Get<IToastMessage>().Show(AppResources.SOMETHING_WENT_WRONG);
                }

                // Raised on every response, whether it succeeded or not.
                OnOrderStatusChanged?.Invoke(response);
            });
        }

        /// <summary>
        /// Mirror of OpenPreparedOrder: posts status 1 and moves the chosen items from an open card
        /// to a released one.
        /// </summary>
        private void ReleasePreparedOrder(KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
		    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
		    {
                var orderId = keyValuePair.Key.OrderId;
                var orderDetailList = keyValuePair.Value;
                _orderService.PostItemStatus(orderId, 1, orderDetailList, response => ReleasePreparedOrderResponse(response, keyValuePair));
		    }
		    else
		    {
                DependencyService.Get<IToastMessage>().Show(AppResources.CHECK_NETWORK);
            }
        }

        private void ReleasePreparedOrderResponse(string response, KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>> keyValuePair)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (response.Equals("Success"))
                {
                    var selectedOrderModel = keyValuePair.Key;
                    var orderDetailList = keyValuePair.Value;
                    // Looks up an existing release card with the same OrderCode to merge into; as
                    // on the open side, more than one match throws.
                    var releaseOrderModel = _releaseOrdersModelList.SingleOrDefault(x => x.OrderCode == selectedOrderModel.OrderCode);
                    if (selectedOrderModel.OrderDetailList.Count == orderDetailList.Count)
                    {
                        // Disposes the card's ElapsedTimer, if it has one, before the card leaves
                        // the open list.
                        selectedOrderModel.ElapsedTimer?.Dispose();
                        _orderService.UpdateOrderIdList(selectedOrderModel.OrderId, "REMOVE");
                        var data = _openOrdersModelList.FirstOrDefault(x => x.OrderCode == selectedOrderModel.OrderCode);
                        _openOrdersModelList.Remove(data);

                        if (releaseOrderModel != null)
                        {
                            foreach (var item in orderDetailList)
                            {
                                releaseOrderModel.OrderDetailList.Add(item);
                            }
                        }
                        else
                        {
                            var orderModel = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.Release);
                            foreach (var item in orderDetailList)
                            {
                                orderModel.OrderDetailList.Add(item);
                            }
                            _releaseOrdersModelList.Add(orderModel);
                        }
                        orderDetailList.Clear();
                        // The open list changed, so the open handler is raised here rather than
                        // the release one.
                        LoadOpenOrdersHandler?.Invoke(_openOrdersModelList, true);
                    }
                    else
                    {
                        foreach (var item in orderDetailList)
                        {
                            selectedOrderModel.OrderDetailList.Remove(item);
                        }

                        // Partial release: the source open card keeps its remaining items, and the
                        // chosen ones join or create a release card.
                        if (releaseOrderModel == null)
                        {
                            var orderModel = CreateOrderModelForReleaseView(selectedOrderModel, OrderType.Release);
                            foreach (var item in orderDetailList)
                            {
                                orderModel.OrderDetailList.Add(item);
                            }
                            _releaseOrdersModelList.Add(orderModel);
                        }
                        else
                        {
                            foreach (var item in orderDetailList)
                            {
                                releaseOrderModel.OrderDetailList.Add(item);
                            }
                        }
                    }

                    UpdateSummaryData();
                }
                else
                {
                    DependencyService.Get<IToastMessage>().Show(AppResources.SOMETHING_WENT_WRONG);
                }

                OnOrderStatusChanged?.Invoke(response);
            });
        }

        /// <summary>
        /// Fetches released orders from the server; without internet it only shows a toast.
        /// </summary>
        private void GetReleaseOrders(object obj)
        {
		    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
		    {
                _orderService.GetReleasedOrders(ReleaseOrderResponse);
		    }
		    else
		    {
                DependencyService.Get<IToastMessage>().Show(AppResources.CHECK_NETWORK);
            }
        }

        /// <summary>
        /// Does not check the status. Every returned order gets the tap command, the elapsed-time
        /// label and the colour, and the list goes to the view without being kept here.
        /// </summary>
        private void ReleaseOrderResponse(string status, ObservableCollection<OrderModel> orderList)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var order in orderList)
                {
                    order.OnCellTapped = _cellTappedCommand;
                    // Shows elapsed time as hours:minutes, e.g. 75 minutes gives "01:15". The
                    // highlight colour applies from 6 minutes on, as on the open cards.
                    var timeSpan = DateTime.Now - order.OrderDateTime;
                    order.TimeElapsed = $"{(int) timeSpan.TotalHours:D2}:{timeSpan.Minutes:D2}";
                    order.BackColor = (timeSpan.TotalHours >= 1 || timeSpan.Minutes > 5)
                        ? (Color) Application.Current.Resources["Color19"]
                        : (Color) Application.Current.Resources["Color18"];
                }

                // Raised with false, the only value this view model ever passes to this handler.
                LoadReleaseOrderHandler?.Invoke(orderList, false);
            });
        }

        /// <summary>
        /// Gives the summary a fresh collection, fills it and hands it to the view. Later
        /// UpdateSummaryData calls refill this same instance in place, so a view holding it sees
        /// each rebuild.
        /// </summary>
        private void GetSummaryData()
        {
            _summaryDataList = new ObservableCollection<OrderDetailModel>();
            UpdateSummaryData();
            LoadSummaryHandler?.Invoke(_summaryDataList);
        }

        /// <summary>
        /// Merges uncommented items by Content into one row, while every commented item keeps a row
        /// of its own. The row is the first detail object found, and its Count becomes the total.
        /// For example, Soup x2 and Soup x1 without a comment give one row with Count 3, and Soup
        /// x1 with a comment adds a second row with Count 1. Count is reset from Quantity on each
        /// pass, so rebuilding does not double the totals. An exception, such as from a null open
        /// list or a Quantity that Convert.ToInt32 rejects, ends the pass with only the rows added
        /// so far.
        /// </summary>
        private void UpdateSummaryData()
        {
            _ordersItemNameList.Clear();
            _summaryDataList?.Clear();
            try
            {
                foreach (var orderModel in _openOrdersModelList)
                {
                    foreach (var detailModel in orderModel.OrderDetailList)
                    {
                        // Copies the current release-view flag onto each open item on every
                        // rebuild.
                        detailModel.IsReleaseOrderOpen = Utility.ReleaseOrderIsOpen;
                        if (string.IsNullOrEmpty(detailModel.Comment))
                        {
                            if (!_ordersItemNameList.Contains(detailModel.Content))
                            {
                                _ordersItemNameList.Add(detailModel.Content);
                                detailModel.Count = Convert.ToInt32(detailModel.Quantity);
                                _summaryDataList?.Add(detailModel);
                            }
                            else
                            {
                                // Searches uncommented rows only, because a commented row can
                                // share the same Content.
                                var summaryItem = _summaryDataList?.FirstOrDefault(x => x.Content.Equals(detailModel.Content) && string.IsNullOrEmpty(x.Comment));
                                if (summaryItem != null)
                                    summaryItem.Count += Convert.ToInt32(detailModel.Quantity);
                            }
                        }
                        else
                        {
                            detailModel.Count = Convert.ToInt32(detailModel.Quantity);
                            _summaryDataList?.Add(detailModel);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The command calls this once; after that the timer's Elapsed event calls it every 20
        /// seconds on a thread-pool thread, and OpenOrdersResponse moves its own work to the main
        /// thread. The average time is fetched first, then the orders.
        /// </summary>
        private async void GetOpenOrders()
        {
            if (_isFirstTime)
            {
                // Interval is in milliseconds, so 20000 means a poll every 20 seconds.
                var timer = new Timer {Interval = 20000};
                timer.Elapsed += ElapsedTime_EventHandler;
                timer.Start();
                _isFirstTime = false;
            }
            AverageTimeOrders = await _orderService.GetAverageTime();
            await _orderService.GetAllOrdersAsync(OpenOrdersResponse);
        }

        public string AverageTimeOrders { get; set; }
        private void ElapsedTime_EventHandler(object sender, ElapsedEventArgs e)
        {
            GetOpenOrders();
        }

        /// <summary>
        /// Any status other than "Success" leaves the current lists unchanged.
        /// </summary>
        private void OpenOrdersResponse(string status, ObservableCollection<OrderModel> ordersModel,
            ObservableCollection<OrderModel> recentlyAddedOrders, bool updateSummary)
        {
            if (status.Equals("Success"))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Sets the tap command, elapsed-time label and colour on the recently added
                    // orders only; ToList forces the lazy Select chain to run. Hours come from
                    // TotalHours, so they can pass 24: 26 hours 3 minutes shows "26:03", while the
                    // minutes part stays between 0 and 59.
                    List<OrderModel> addedOrdersModelList = recentlyAddedOrders.Select(rc =>
                    {
                        rc.OnCellTapped = _cellTappedCommand;
                        return rc;
                    }).Select(rc =>
                    {
                        var timeSpan = DateTime.Now - rc.OrderDateTime;
                        rc.TimeElapsed = $"{(int) timeSpan.TotalHours:D2}:{timeSpan.Minutes:D2}";
                        rc.BackColor = (timeSpan.TotalHours >= 1 || timeSpan.Minutes > 5)
                            ? (Color) Application.Current.Resources["Color19"]
                            : (Color) Application.Current.Resources["Color18"];
                        return rc;
                    }).ToList();
                    // Plays the alert on the first load, or when an order is not in the previous
                    // snapshot.
                    if (_openOrdersModelListBkp == null || addedOrdersModelList.Any(added => _openOrdersModelListBkp.All(old => old.OrderId != added.OrderId)))
                    {
                        var audioPlayer = CrossSimpleAudioPlayer.Current;
                        audioPlayer.Load(Utility.SelectedSound);
                        audioPlayer.Play();
                    }
	                // The snapshot is taken after the new-order check, so the check always
	                // compares against the previous poll. It copies element references into a new
	                // collection, so later changes to the server's collection do not change which
	                // orders the snapshot holds.
	                _openOrdersModelList = ordersModel;
	                _openOrdersModelListBkp = new ObservableCollection<OrderModel>();
	                _openOrdersModelList.ToList().ForEach(_openOrdersModelListBkp.Add);
	                // Raised with false to mark a poll; the summary is rebuilt after the view has
	                // the new list.
	                LoadOpenOrdersHandler?.Invoke(_openOrdersModelList, false);
                    UpdateSummaryData();
                });
            }
        }

        /// <summary>
        /// obj must be an OrderModel. On an open card, the first tap marks it in production,
        /// recolours it and tells the service, and only later taps raise OnOpenOrderClickedHandler.
        /// A release card raises OnReleasedOrderClickedHandler on every tap.
        /// </summary>
        private void OnCellTappedCommand(object obj)
        {
            var model = (OrderModel) obj;
            if (model.OrderType == OrderType.Open)
            {
                if (!model.InProduction)
                {
                    model.InProduction = true;
                    model.BackColor = (Color) Application.Current.Resources["InProductionOrderColor"];
                    _orderService.UpdateProductionStatus(model.OrderId);
                }
                else
                {
                    OnOpenOrderClickedHandler?.Invoke(obj);
                }
            }
            else
            {
                OnReleasedOrderClickedHandler?.Invoke(obj);
            }
        }

        /// <summary>
        /// Builds an empty shell that copies the id and display fields of the source order into the
        /// target list.
        /// </summary>
        private static OrderModel CreateOrderModelForReleaseView(OrderModel selectedOrderModel, OrderType orderType)
        {
            var orderModel = new OrderModel {OrderCode = selectedOrderModel.OrderCode, OrderId = selectedOrderModel.OrderId};
            if (orderType == OrderType.Open)
            {
                orderModel.BackColor = (Color) Application.Current.Resources["OpenOrderColor"];
            }
            else
            {
                orderModel.BackColor = (Color) Application.Current.Resources["Color7"];
            }
            orderModel.Comment = selectedOrderModel.Comment;
            orderModel.HasComment = selectedOrderModel.HasComment;
            orderModel.OrderTime = selectedOrderModel.OrderTime;
            // The new card starts with no selected items.
            orderModel.SelectedItemCount = 0;
            orderModel.OrderType = orderType;
            // Shares the source's tap command, so the new card responds to taps the same way.
            orderModel.OnCellTapped = selectedOrderModel.OnCellTapped;
            // A new collection, so the items callers add never change the source card's list.
            orderModel.OrderDetailList = new ObservableCollection<OrderDetailModel>();
            orderModel.TimeElapsed = selectedOrderModel.TimeElapsed;

            return orderModel;
        }

        /// <summary>
        /// Releases every item of the given card in one step. The items are copied into a new list
        /// whose count matches the card's own list. That sends the response down the whole-card
        /// branch, and the Clear there empties the copy rather than the card's list.
        /// </summary>
        public async void QuickReleaseOrders(object obj)
        {
            var selectedOrderModel = obj as OrderModel;
            var restClient = new PrinterRest();     
            // With no remote printers known, printerModel is null; otherwise the entry at the
            // selected index is used.
            var printerModel = Utility.RemotePrintersAvailable != null && Utility.RemotePrintersAvailable.Count > 0
                ? Utility.RemotePrintersAvailable[Utility.SelectedRemotePrintersAvailableId]
                : null;
            var releaseOrder = new ObservableCollection<OrderDetailModel>();
            foreach (var orderDetail in selectedOrderModel.OrderDetailList)
            {
                releaseOrder.Add(orderDetail);
            }
            // A failure while printing is swallowed, so the release still runs; in that case the
            // toast is not shown.
            try
            {
                if (Utility.SelectedRemotePrinterEnabled)
                {
                    restClient.PostToRemotePrinter(selectedOrderModel, printerModel, null);
                    DependencyService.Get<IToastMessage>().Show(AppResources.PRINTOUT);
                }
            }
            catch
            {
                // ignored
            }

            // Execute only posts; the lists change later, when the response arrives, after the
            // navigation below has already run.
            ReleasePreparedOrderCommand.Execute(new KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>(
                selectedOrderModel, releaseOrder));
            // Selects navigation item 1, then item 0 after 100 ms, then raises
            // OnVisibilityStatusChanged with false.
            Utility.Navigation.SelectItem(1);
            await System.Threading.Tasks.Task.Delay(100);
            Utility.Navigation.SelectItem(0);
            VisibilityStatus(false);
        }
        /// <summary>
        /// Same copy-and-post as QuickReleaseOrders, but with status 0 and no printing. The
        /// navigation order is reversed: item 0, then item 1.
        /// </summary>
        public async void QuickOpenOrders(object obj)
        {
            var selectedOrderModel = obj as OrderModel;
            var releaseOrder = new ObservableCollection<OrderDetailModel>();
            foreach (var orderDetail in selectedOrderModel.OrderDetailList)
            {
                releaseOrder.Add(orderDetail);
            }
            OpenPreparedOrderCommand.Execute(new KeyValuePair<OrderModel, ObservableCollection<OrderDetailModel>>(
                selectedOrderModel, releaseOrder));
            Utility.Navigation.SelectItem(0);
            await System.Threading.Tasks.Task.Delay(100);
            Utility.Navigation.SelectItem(1);
            VisibilityStatus(false);

        } 
        public void VisibilityStatus(bool status)
        {
            OnVisibilityStatusChanged.Invoke(status);
        }
        #endregion

        #region Delegates

        /// <summary>
        /// The flag is true when raised after an item-status post response, and false after a poll.
        /// </summary>
        public delegate void LoadOpenOrdersEvent(ObservableCollection<OrderModel> ordersModel,
            bool isReleaseOrderResponse);

        public delegate void LoadReleaseOrderEvent(ObservableCollection<OrderModel> releaseOrdersModel,
            bool isOpenOrderResponse);

        public delegate void LoadSummaryEvent(ObservableCollection<OrderDetailModel> detailModelList);

        /// <summary>
        /// Shared by both tap events; the argument is the tapped OrderModel.
        /// </summary>
        public delegate void OnOrderClickedEvent(object obj);

        /// <summary>
        /// Receives the raw response string of an item-status post.
        /// </summary>
        public delegate void PostOrderStatusEvent(string response);

        public delegate void VisibilityStatusEvent(bool response);
        #endregion
    }
}
