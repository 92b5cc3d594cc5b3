/*
 * Fetches open and released kitchen orders from the server, maps each one to a display model with
 * localized labels, colors and a flat list of item rows, and sends item and production status
 * updates back. Each fetch passes a callback to NetworkManager. The response handler then clears
 * and refills this instance's shared collections and calls the caller's callback with those same
 * collection objects. GetModelFromObject is the single mapping step that both fetches use; it
 * returns null for an order it cannot map, and both handlers skip those. OpenOrderIdList is filled
 * by the open fetch and can also be changed one id at a time through UpdateOrderIdList.
 */
using BelvoVia.Converters;
using BelvoVia.Model;
using BelvoVia.Resx;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using BelvoVia.Services.NetworkHandler;
using BelvoVia.Helper;
using BelvoVia.Enums;
using BelvoVia.Services;
using System.Linq;

namespace BelvoVia.Services.Rest
{
    public class OrderRest : IOrderService
    {
        /// <summary>
        /// Holds the ids of open orders from the last successful fetch, in server order. It is
        /// public and is also changed by UpdateOrderIdList, so between fetches it can drift from
        /// OpenOrderCollection.
        /// </summary>
        public List<Guid> OpenOrderIdList = new List<Guid> { };
        /// <summary>
        /// OpenOrderCollection and NewOpenOrders are refilled together with the same model
        /// instances. Both are handed to the callback by reference, so a later fetch clears the
        /// very lists the caller is holding.
        /// </summary>
        public ObservableCollection<OrderModel> OpenOrderCollection = new ObservableCollection<OrderModel>();
        public ObservableCollection<OrderModel> NewOpenOrders = new ObservableCollection<OrderModel>();
        /// <summary>
        /// Filled only by the released-order fetch, and always cleared and refilled on the main
        /// thread.
        /// </summary>
        public ObservableCollection<OrderModel> ReleaseOrderCollection = new ObservableCollection<OrderModel>();
        readonly TimeZoneConverter _timeZoneConverter = new TimeZoneConverter();
        readonly IStringConverter _stringConverter = new StringConverter();
        /// <summary>
        /// Results come back only through the callback, not through the returned task. The bool
        /// passed to the callback is always true from this class.
        /// </summary>
        public async Task GetAllOrdersAsync(Action<string, ObservableCollection<OrderModel>, ObservableCollection<OrderModel>, bool> responseCallback)
        {
            NetworkManager.GetRequestSendAsync(Utility.OpenOrdersData, (status, message, response) =>
            {
                this.GetAllOrdersResponse(status, response, responseCallback);
            });

        }
        private void GetAllOrdersResponse(string status, IEnumerable<OrderDomain> orderDomain, Action<string, ObservableCollection<OrderModel>, ObservableCollection<OrderModel>, bool> responseCallback)

        {
            // A non-success status leaves the collections untouched and never calls the callback.
            if (status == "Success")
            {
                // All three lists are emptied even when orderDomain is null, so a successful empty
                // response still reaches the callback with empty collections. Unlike the released
                // fetch, this refill runs on whatever thread NetworkManager calls the callback on.
                NewOpenOrders.Clear();
                OpenOrderIdList.Clear();
                OpenOrderCollection.Clear();
                if (orderDomain != null)
                {
                    foreach (var order in orderDomain)
                    {
                        OrderModel orderModel = this.GetModelFromObject(order, OrderType.Open);
                        if (orderModel != null)
                        {
                            OpenOrderIdList.Add(orderModel.OrderId);
                            NewOpenOrders.Add(orderModel);
                            OpenOrderCollection.Add(orderModel);
                        }
                    }
                }
                if (responseCallback != null)
                {
                    responseCallback.Invoke(status, OpenOrderCollection, NewOpenOrders, true);
                }
            }
        }

        /// <summary>
        /// Sends one kitchen status for every item in itemsList: itemStatus 0 maps to Open and any
        /// other value maps to Release, so 2 becomes Release. Each item Id must parse as a Guid. A
        /// bad Id throws FormatException before any request is made, and a null itemsList also
        /// throws.
        /// </summary>
        public void PostItemStatus(Guid orderId, int itemStatus, ObservableCollection<OrderDetailModel> itemsList, Action<string> responseCallback)
        {

            List<OrderItemDomain> orderItemDomains = new List<OrderItemDomain>();
            foreach (var item in itemsList)
            {
                var itemViewListDomain = new OrderItemDomain
                {
                    Id = Guid.Parse(item.Id),
                    IsCanceled = item.IsCanceled,
                    KitchenStatus = itemStatus == 0 ? OrderType.Open : OrderType.Release
                };
                orderItemDomains.Add(itemViewListDomain);
            }
            // The order id goes into the body and is also appended to the URL. UpdatedDateTime is
            // the device's local time, not UTC.
            var orderDomain = new OrderDomain
            {
                Id = orderId,
                UpdatedDateTime = DateTime.Now,
                Items = orderItemDomains.AsEnumerable()
            };
            NetworkManager.PutRequestSendAsync(
                Utility.PutOrderItemStatus + orderId.ToString()
                , orderDomain, (status, message, response) =>
                {
                    this.PostItemStatusResponse(status, responseCallback);
                });
        }

        /// <summary>
        /// The caller's callback receives only the status; the message and the response body are
        /// dropped.
        /// </summary>
        private void PostItemStatusResponse(string status, Action<string> responseCallback)
        {
            if (responseCallback != null)
            {
                responseCallback.Invoke(status);
            }
        }
        public void UpdateOrderIdList(Guid orderId, string action)
        {
            // "ADD" adds an id not yet in the list and "REMOVE" drops one that is. Any other action
            // string does nothing.
            if (OpenOrderIdList.Contains(orderId) == action.Equals("REMOVE"))
            {
                // For example, with the id already in the list and action "ADD", Contains is true
                // and Equals("REMOVE") is false, so nothing is added and duplicates never form. A
                // null action throws NullReferenceException at the Equals call.
                if (action.Equals("ADD"))
                {
                    OpenOrderIdList.Add(orderId);
                }
                else if (action.Equals("REMOVE"))
                {
                    OpenOrderIdList.Remove(orderId);
                }
            }
        }

        #region Released Order

        /// <summary>
        /// Builds one option per name in ElapsedTimeFilterReleasedOrdersOptionList and pairs it
        /// with the code at the same index in ElapsedTimeFilterReleasedOrdersOptions, so that
        /// second list must be at least as long. Each call returns a new collection.
        /// </summary>
        public ObservableCollection<ElapsedTimeOptsModel> GetElapsedTimeOpts()
        {
            ObservableCollection<ElapsedTimeOptsModel> ElapsedTimeOptions = new ObservableCollection<ElapsedTimeOptsModel>();
            foreach (var value in Utility.ElapsedTimeFilterReleasedOrdersOptionList)
            {
                // IndexOf returns the first match, so a name that appears twice gets the code of
                // its first position both times.
                int i = Utility.ElapsedTimeFilterReleasedOrdersOptionList.IndexOf(value);
                ElapsedTimeOptsModel model = new ElapsedTimeOptsModel
                {
                    TextColor = Color.Black,
                    BackgroundColor = (Color)Application.Current.Resources["Color24"],
                    BorderColor = Color.Black,
                    OptName = value,
                    OptCode = Utility.ElapsedTimeFilterReleasedOrdersOptions[i],
                };
                ElapsedTimeOptions.Add(model);
            }
            return ElapsedTimeOptions;
        }

        /// <summary>
        /// As with open orders, the result arrives only through the callback. A non-success status
        /// leaves ReleaseOrderCollection unchanged and skips the callback.
        /// </summary>
        public async Task GetReleasedOrders(Action<string, ObservableCollection<OrderModel>> responseCallback)
        {
            NetworkManager.GetRequestSendAsync(Utility.GetReleaseOrders, (status, message, response) =>
            {
                this.GetReleaseOrderResponse(status, response, responseCallback);
            });
        }

        private void GetReleaseOrderResponse(string status, IEnumerable<OrderDomain> response, Action<string, ObservableCollection<OrderModel>> responseCallback)
        {
            if (status == "Success")
            {
                // The collection is cleared and refilled on the UI thread, and the callback runs there
                // once it is refilled.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ReleaseOrderCollection?.Clear();
                    if (response != null)
                    {
                        foreach (var item in response)
                        {
                            // Orders that fail to convert are left out, as open orders are.
                            if (item != null && ReleaseOrderCollection != null && GetModelFromObject(item, OrderType.Release) is OrderModel model)
                            {
                                ReleaseOrderCollection.Add(model);
                            }
                        }
                    }

                    if (responseCallback != null)
                    {
                        responseCallback.Invoke(status, ReleaseOrderCollection);
                    }
                });
            }
        }
        #endregion
        /// <summary>
        /// Maps one server order to a display model. Any exception, including a null Items list or
        /// a non-numeric ComboId, makes the whole order return null instead of propagating. Callers
        /// skip null models. The order type comes from the fetch, so overlapping open and released
        /// fetches each stamp their own orders.
        /// </summary>
        private OrderModel GetModelFromObject(OrderDomain order, OrderType orderType)
        {
            try
            {
                string type;
                DateTime orderDatetime = new DateTime();
                string orderTime = "";
                string timeElapsed;
                // Any origin type not listed below falls back to the coupon label.
                switch (order.OriginType)
                {
                    case OriginType.Coupon:
                        type = AppResources.TYPE_COUPON;
                        break;
                    case OriginType.OrderCheck:
                        type = AppResources.TYPE_ORDERCHECK;
                        break;
                    case OriginType.PosOrder:
                        type = AppResources.TYPE_POSORDER;
                        break;
                    case OriginType.Table:
                        type = AppResources.TYPE_TABLE;
                        break;
                    default:
                        type = AppResources.TYPE_COUPON;
                        break;
                }

                // The creation time is converted through its string form, passed through
                // _timeZoneConverter while waiting synchronously on its task, and shown as HH:mm,
                // for example 14:05. Without a creation time, OrderTime is "--" and OrderDateTime
                // keeps DateTime's default value.
                if (order.CreatedDateTime.HasValue)
                {
                    orderDatetime = Convert.ToDateTime(order.CreatedDateTime.ToString());
                    DateTime localtime = _timeZoneConverter.ConvertDateTime(orderDatetime).Result;
                    try
                    {
                        orderTime = localtime.ToString("HH:mm");
                    }
                    catch { }
                }
                else
                {
                    orderTime = "--";
                }
                // Only released orders get a real TimeElapsed: the release time converted with
                // ToLocalTime and formatted as day, month, two-digit year and time to the second.
                // It is a timestamp, not a duration. Open orders, and released orders with no
                // release time, get "--:--".
                if (OrderType.Release == orderType)
                {
                    if (order.ReleasedDateTime.HasValue && !string.IsNullOrEmpty(order.ReleasedDateTime.ToString()))
                    {
                        var converted = Convert.ToDateTime(order.ReleasedDateTime.ToString());
                        converted = converted.ToLocalTime();
                        timeElapsed = converted.ToString("dd-MM-yy HH:mm:ss");
                    }
                    else
                    {
                        timeElapsed = "--:--";
                    }
                }
                else
                {
                    timeElapsed = "--:--";
                }


                // PlataformCode is null for an empty platform code and otherwise camel-cased by
                // _stringConverter. TypeOfDelivery maps only the exact server values "Entrega" and
                // "Retirada" to localized labels; anything else becomes an empty string. BackColor
                // is InProductionOrderColor for open orders in production, OpenOrderColor for
                // other open orders, and Color7 for released orders.
                OrderModel orderModel = new OrderModel
                {
                    Title = order.Title,
                    OrderCode = order.Code,
                    OrderId = order.Id,
                    OrderCheckId = order.OrderCheckId,
                    CustomerName = order.CustomerName,
                    PlataformCode = string.IsNullOrEmpty(order.platformCode) ? null : _stringConverter.ConverterToCamelCase(order.platformCode),
                    TypeOfDelivery = order.TypeOfDelivery == "Entrega" ? AppResources.DELIVERY : order.TypeOfDelivery == "Retirada" ? AppResources.PICKUP : string.Empty,
                    PosDescription = order.PosDescription,
                    OrderType = orderType,
                    OriginType = type,
                    Origin = order.Origin,
                    OrderDateTime = orderDatetime,
                    OrderTime = orderTime,
                    TimeElapsed = timeElapsed,
                    InProduction = order.InProduction,
                    CreatedBy = order.CreatedBy,
                    DeliveryDateTime = order.DeliveryDateTime,
                    IsToGo = order.IsToGo,
                    OrderCheckCode = order.OrderCheckCode,
                    Observation = order.Observation,
                    PackageType = order.PackageType,
                    OrderCheckTableCode = order.OrderCheckTableCode,
                    IfoodShortCode = order.IfoodShortCode,
                    PasswordOrder = order.PasswordOrder,
                    BackColor =
                    orderType == OrderType.Open ? order.InProduction ?
                    (Color)Application.Current.Resources["InProductionOrderColor"] : (Color)Application.Current.Resources["OpenOrderColor"] : (Color)Application.Current.Resources["Color7"],
                    OrderDetailList = new ObservableCollection<OrderDetailModel>()
                };


                // Tracks the last ComboId seen, so a combo header is added only when ComboId
                // changes between consecutive items. Items of one combo must arrive adjacent, or
                // the header repeats. A combo with ComboId 0 never gets a header, because the
                // last id starts at 0.
                var lastComboId = 0;
                foreach (var subitem in order.Items)
                {
                    if (!string.IsNullOrEmpty(subitem.ComboName))
                    {
                        int comboId = Convert.ToInt32(subitem.ComboId);
                        if (lastComboId != comboId)
                        {
                            lastComboId = comboId;
                            // When the combo name matches the item name, ignoring case and
                            // surrounding spaces, no header is added. lastComboId is still
                            // updated, so the remaining items of that combo get no header either.
                            if (subitem.ComboName.Trim().ToLower() != subitem.Name.Trim().ToLower())
                            {
                                // The header shows ComboQuantity as its quantity and borrows the
                                // Id of the first item of its combo, so the header and that item
                                // share an Id.
                                var comboItemOrders = new OrderDetailModel()
                                {
                                    IsCombo = true,
                                    IsSubItem = false,
                                    Quantity = subitem.ComboQuantity,
                                    ComboQuantity = subitem.ComboQuantity,
                                    Id = subitem.Id.ToString(),
                                    Content = !string.IsNullOrEmpty(subitem.ComboName) ? subitem.ComboName : "--",
                                    ComboName = !string.IsNullOrEmpty(subitem.ComboName) ? subitem.ComboName : "--",
                                    ComboId = subitem.ComboId == null ? null : subitem.ComboId.ToString(),
                                    IsCanceled = subitem.IsCanceled,
                                    OrderType = orderType,
                                    ComboObservation = subitem.ComboObservation
                                };
                                orderModel.OrderDetailList.Add(comboItemOrders);
                            }
                        }
                    }

                    // Every item, whether in a combo or not, becomes one sub-item row placed after
                    // any header. For example, items Burger and Fries that share ComboId 5 and
                    // ComboName "Menu" produce the rows Menu (header), Burger, Fries.
                    OrderDetailModel orderDetailModel = new OrderDetailModel()
                    {
                        IsCombo = false,
                        IsSubItem = true,
                        Quantity = subitem.Quantity,
                        ComboQuantity = subitem.ComboQuantity,
                        Id = subitem.Id.ToString(),
                        Content = !string.IsNullOrEmpty(subitem.Name) ? subitem.Name : "--",
                        ComboName = !string.IsNullOrEmpty(subitem.ComboName) ? subitem.ComboName : "--",
                        ComboId = subitem.ComboId == null ? null : subitem.ComboId.ToString(),
                        IsCanceled = subitem.IsCanceled,
                        OrderType = orderType,
                    };
                    // An item with an observation shows it as its comment, with " CANCELADO - " in
                    // front when the item is canceled. The background is red for canceled items
                    // and grey otherwise.
                    if (!string.IsNullOrWhiteSpace(subitem.Observation))
                    {
                        orderDetailModel.Comment = orderDetailModel.IsCanceled ? " CANCELADO - " + subitem.Observation : subitem.Observation;
                        orderDetailModel.BgColor = orderDetailModel.IsCanceled ? Color.FromHex("#d62727") : Color.FromHex("#898989");
                        orderDetailModel.IsCommentVisible = true;
                    }
                    else
                    {
                        // Without an observation, a canceled item still shows a visible cancel
                        // label, while an active item hides its comment.
                        if (orderDetailModel.IsCanceled)
                        {
                            orderDetailModel.Comment = "    CANCELADO ";
                            orderDetailModel.IsCommentVisible = true;
                        }
                        else
                        {
                            orderDetailModel.Comment = "";
                            orderDetailModel.IsCommentVisible = false;
                        }
                        orderDetailModel.BgColor = orderDetailModel.IsCanceled ? Color.FromHex("#d62727") : Color.FromHex("#898989");
                        // The order-level comment is reset each time an item lacks an observation.
                        // Nothing in this class sets it to any other value.
                        orderModel.HasComment = false;
                        orderModel.Comment = "";
                    }
                    orderModel.OrderDetailList.Add(orderDetailModel);
                }
                return orderModel;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the network task directly, so the caller awaits the server's answer as a string.
        /// </summary>
        public Task<string> GetAverageTime()
        {
            return NetworkManager.GetAverageTimeAsync(Utility.AverageTimeOrderData);
        }
        public async Task<string> GetServerDateTimeSync()
        {
            return await NetworkManager.GetServerDateTimeAsync(Utility.GetServerDateTime);
        }

        public async Task UpdateProductionStatus(Guid orderId)
        {
            // No body and no callback are passed, so the server's status is not reported back.
            // Callers learn only that the awaited call finished.
            await NetworkManager.PutRequestSendAsync(Utility.UpdateProductionStatus + orderId.ToString(), null, null);
        }
    }
}
