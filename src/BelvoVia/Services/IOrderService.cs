/*
 * Declares order operations that hand back results through callbacks or returned tasks, along with
 * item status posting, order-list updates and timing queries.
 */
using System;
using System.Threading.Tasks;
using System.Runtime;
using BelvoVia.Model;
using System.Collections.ObjectModel;

namespace BelvoVia.Services
{
    public interface IOrderService
    {
        /// <summary>
        /// The callback receives a string, two order collections and a flag in one call.
        /// </summary>
        Task GetAllOrdersAsync(Action<string, ObservableCollection<OrderModel>,ObservableCollection<OrderModel>, Boolean> responseCallback);

        Task GetReleasedOrders(Action<string, ObservableCollection<OrderModel>> responseCallback);

        /// <summary>
        /// Returns void, so any outcome reaches the caller only through responseCallback's string.
        /// </summary>
        void PostItemStatus (Guid orderId, int status, ObservableCollection<OrderDetailModel> itemsList, 
                                Action<string> responseCallback);

        void UpdateOrderIdList (Guid orderId, String action);

        Task<string> GetAverageTime ();

        Task<string> GetServerDateTimeSync();

        ObservableCollection<ElapsedTimeOptsModel> GetElapsedTimeOpts();

        Task UpdateProductionStatus(Guid orderId);
    }
}
