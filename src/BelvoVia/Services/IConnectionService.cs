/*
 * Declares an asynchronous check of a URL and retrieval of the connection URL.
 */
using System;
using System.Threading.Tasks;

namespace BelvoVia.Services
{
    public interface IConnectionService
    {
        Task<Boolean> VerifyConnection (string url);


        Task<string> getConnectionUrl();
    }
}
