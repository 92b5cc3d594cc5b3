/*
 * Fetches open kitchen orders from the server and posts item status changes. Each successful poll
 * turns the JSON array into OrderModel objects, skipping ids already in OpenOrderIDList. It passes
 * the callback two collections: OpenOrderCollection, holding every order this instance has seen,
 * and NewOpenOrders, holding only this poll's additions. ServiceFactory returns one shared
 * instance, so this state persists across polls, and UpdateOrderIDList changes which ids later
 * polls skip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace BELVOVIA
{
    public class OrderRest : IOrderService
    {
        /// <summary>
        /// Ids a poll will skip: every order already turned into a model, plus any added through
        /// UpdateOrderIDList.
        /// </summary>
        List<int> OpenOrderIDList = new List<int>();
        ObservableCollection<OrderModel> OpenOrderCollection = new ObservableCollection<OrderModel>();
        /// <summary>
        /// Cleared at the start of each successful poll, so afterwards it lists just that poll's
        /// additions; the same collection object is passed to every callback.
        /// </summary>
        ObservableCollection<OrderModel> NewOpenOrders = new ObservableCollection<OrderModel>();

        public void GetAllOrders(Action<string, ObservableCollection<OrderModel>, ObservableCollection<OrderModel>> responseCallback)
        {
            // A failed request, or a parse error in the response handler, reaches
            // responseCallback as "Failure".
            NetworkManager.GetRequestSendAsync(ServerUrl.OpenOrdersData, (status, message, response) => { GetAllOrdersResponse(status, message, response, responseCallback); });
        }

        void GetAllOrdersResponse(string status, string message, JArray jObj, Action<string, ObservableCollection<OrderModel>, ObservableCollection<OrderModel>> responseCallback)
        {
            if (status == "Success")
            {
                NewOpenOrders.Clear();

                for (int iCounter = 0; iCounter < jObj.Count; iCounter++)
                {
                    OrderModel orderModel = new OrderModel();

                    // A missing orderCheckCode becomes id 0; a non-numeric one makes int.Parse
                    // throw.
                    orderModel.OrderId = (jObj[iCounter]["orderCheckCode"] != null) ? int.Parse(jObj[iCounter]["orderCheckCode"].ToString()) : 0;

                    // A repeated id within one response is also skipped, since the first copy's id
                    // is added to the list below; e.g. codes 12, 12, 15 on a first poll add two
                    // orders.
                    if (!OpenOrderIDList.Contains(orderModel.OrderId))
                    {
                        if (jObj[iCounter]["orderCheckOpeningTime"] != null)
                        {
                            // Convert.ToDateTime parses with the current culture, and only the
                            // 24-hour time of day is kept, e.g. 2:05:09 PM shows as 14:05:09.
                            DateTime orderDateTime = Convert.ToDateTime(jObj[iCounter]["orderCheckOpeningTime"].ToString());
                            orderModel.OrderTime = orderDateTime.ToString("HH:mm:ss");
                        }
                        else
                        {
                            orderModel.OrderTime = "--";
                        }

                        orderModel.OrderType = OrderType.OPEN;
                        // The Color6 application resource must be a Color, or this cast throws.
                        orderModel.BackColor = (Color)Xamarin.Forms.Application.Current.Resources["Color6"];
                        orderModel.TimeElapsed = "--:--";
                        orderModel.ElapsedStopwatch = new Stopwatch();
                        orderModel.ElapsedStopwatch.Start();

                        orderModel.OrderDetailList = new ObservableCollection<OrderDetailModel>();

                        var items = (jObj[iCounter]["items"] != null) ? (JArray)jObj[iCounter]["items"] : (new JArray());

                        for (int iCounter1 = 0; iCounter1 < items.Count; iCounter1++)
                        {
                            OrderDetailModel orderDetailModel = new OrderDetailModel();

                            // Absent fields become "--"; OrderCheckItemID keeps that text, and
                            // PostItemStatus later sends it as it is.
                            orderDetailModel.Quantity = (items[iCounter1]["quantity"] != null) ? items[iCounter1]["quantity"].ToString() : "--";
                            orderDetailModel.OrderCheckItemID = (items[iCounter1]["orderCheckItemId"] != null) ? items[iCounter1]["orderCheckItemId"].ToString() : "--";
                            orderDetailModel.Content = (items[iCounter1]["productShortName"] != null) ? items[iCounter1]["productShortName"].ToString() : "--";

                            // The last item with an observation sets the order's Comment and
                            // HasComment; items without one leave an earlier comment in place.
                            if (items[iCounter1]["observation"] != null && !string.IsNullOrEmpty(items[iCounter1]["observation"].ToString()))
                            {
                                orderDetailModel.Comment = items[iCounter1]["observation"].ToString();
                                orderModel.Comment = items[iCounter1]["observation"].ToString();
                                orderModel.HasComment = true;
                                orderDetailModel.IsCommentVisible = true;
                            }
                            else
                            {
                                orderDetailModel.Comment = "--";
                                // Example: observations "", "no onions", "" leave the order's
                                // Comment as "no onions" and HasComment true.
                                if (!orderModel.HasComment)
                                {
                                    orderModel.Comment = "--";
                                }
                                orderDetailModel.IsCommentVisible = false;

                            }

                            orderModel.OrderDetailList.Add(orderDetailModel);
                        }

                        OpenOrderIDList.Add(orderModel.OrderId);
                        NewOpenOrders.Add(orderModel);
                        OpenOrderCollection.Add(orderModel);

                    }
                }

                // Both branches pass the accumulated and the new-order collections; on failure,
                // this response leaves them as they were.
                responseCallback?.Invoke(status, OpenOrderCollection, NewOpenOrders);

            }
            else
            {
                responseCallback?.Invoke(status, OpenOrderCollection, NewOpenOrders);
            }
        }

        /// <summary>
        /// Sends one JSON body for the whole order and gives every item in itemsList the same
        /// status, e.g. {"orderCheckCode":7,"items":[{"status":2,"orderCheckItemId":"31"}]}; an
        /// empty list sends an empty items array.
        /// </summary>
        public void PostItemStatus(int orderCheckCode, int itemStatus, ObservableCollection<OrderDetailModel> itemsList, Action<string> responseCallback)
        {
            JObject jObj = new JObject();

            jObj.Add("orderCheckCode", orderCheckCode);

            JArray items = new JArray();

            foreach (var itemObj in itemsList)
            {
                JObject innerContent = new JObject();

                innerContent.Add("status", itemStatus);
                innerContent.Add("orderCheckItemId", itemObj.OrderCheckItemID);

                items.Add(innerContent);
            }

            jObj.Add("items", items);

            // The reply reaches responseCallback through the string overload below, which passes
            // on only the status: "Success" when the body contains "true", otherwise "Failure".
            NetworkManager.PostRequestSendAsync(ServerUrl.PostOrderItemStatus, jObj, (status, message, response) => { GetAllOrdersResponse(status, message, response, responseCallback); });

        }

        void GetAllOrdersResponse(string status, string message, string response, Action<string> responseCallback)
        {

            responseCallback?.Invoke(status);

        }
        /// <summary>
        /// ADD acts only on ids not yet in the list, REMOVE only on ids in it. After REMOVE the next
        /// poll treats that order as new again. Action names are matched case-sensitively.
        /// </summary>
        public void UpdateOrderIDList(int orderCheckCode, string action)
        {
            // The test is true for ADD when the id is absent and for REMOVE when it is present;
            // other action strings never reach a branch that changes the list.
            if (OpenOrderIDList.Contains(orderCheckCode) == action.Equals("REMOVE"))
            {
                if (action.Equals("ADD"))
                {
                    OpenOrderIDList.Add(orderCheckCode);
                }
                else if (action.Equals("REMOVE"))
                {
                    OpenOrderIDList.Remove(orderCheckCode);
                }
            }
        }
    }
}
