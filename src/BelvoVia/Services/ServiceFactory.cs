/*
 * Keeps one process-wide factory, created lazily with double-checked locking, that hands out an
 * order service and a printer service. Each service is built on its first request and then reused
 * for every later call.
 */
using BelvoVia.Services.Rest;

namespace BelvoVia.Services
{
    public class ServiceFactory
    {
        private static readonly object InstanceLock = new object();

        private static ServiceFactory _instance;
        private IOrderService _orderRest;
        private IPrinterService _printerRest;

        public static ServiceFactory Instance
        {
            get
            {
                // Once the instance exists, callers return here without taking the lock.
                if (_instance != null)
                    return _instance;

                lock (InstanceLock)
                {
                    // Checked again inside the lock, so a second thread waiting here keeps the first
                    // thread's instance.
                    if (_instance == null)
                        _instance = new ServiceFactory();
                }

                return _instance;
            }
        }

        public IOrderService GetOrderService()
        {
            // A null field means no service yet; the new one is stored so later calls get the same
            // object.
            return _orderRest ?? (_orderRest = new OrderRest());
        }

        public IPrinterService GetPrintersService()
        {
            return _printerRest ?? (_printerRest = new PrinterRest());
        }
    }
}
