/*
 * Endpoint URLs built by appending API paths to Utility.KDSServerUrl. As static readonly fields
 * they are fixed when the class is first used, so later changes to KDSServerUrl do not reach them
 * while the app runs.
 */
namespace BELVOVIA
{
    public class ServerUrl
    {
        public static readonly string KDS_SERVER = Utility.KDSServerUrl;
        public static readonly string OpenOrdersData = KDS_SERVER + "/api/OrderCheck/GetOrderCheckMovements";
        public static readonly string AllOrdersData = KDS_SERVER + "/api/OrderCheck/GetOrderCheckRegister";
        public static readonly string PostOrderCheck = KDS_SERVER + "/api/OrderCheck/PostOrderCheck";
        public static readonly string PostOrderItemStatus = KDS_SERVER + "/api/OrderCheck/SetOrderCheckItemsKitchenStatus";
    }
}
