/*
 * Declares an asynchronous query that returns the available remote printers as printer models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelvoVia.Services
{
    public interface IPrinterService
    {
        Task<IEnumerable<Model.PrinterModel>> GetRemotePrintersAvailableAsync();
    }
}
