/*
 * Process-wide singleton that hands out the order service.
 */
namespace BELVOVIA
{
    public class ServiceFactory
    {
        private static readonly object Instancelock = new object();
        static ServiceFactory _Instance;

        private IOrderService OrderRest;

        private ServiceFactory()
        {

        }

        public static ServiceFactory Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner one stops two threads that both saw null from each creating an
                // instance.
                if (_Instance == null)
                {
                    lock (Instancelock)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new ServiceFactory();
                        }
                    }
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Creates one OrderRest lazily and returns it on each call, so its order id list persists;
        /// this check takes no lock.
        /// </summary>
        public IOrderService GetOrderService()
        {
            if(OrderRest == null)
            {
                OrderRest = new OrderRest();
            }

            return OrderRest;
        }
    }
}
