/*
 * Declares callback-based order operations: fetching orders, posting item statuses, and updating
 * an order ID list.
 */
using System;
using System.Collections.ObjectModel;

namespace BELVOVIA
{
    public interface IOrderService
    {
        /// <summary>
        /// Results arrive through the callback, not through a return value.
        /// </summary>
        void GetAllOrders(Action<string, ObservableCollection<OrderModel>, ObservableCollection<OrderModel>> responseCallback);
        void PostItemStatus(int orderCheckCode, int status, ObservableCollection<OrderDetailModel> itemsList, Action<string> responseCallback);
        void UpdateOrderIDList(int orderCheckCode, string action);
    }
}
