/*
 * Declares internal asynchronous URL calls returning strings; only POST2 also accepts
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CytaRex.Interfaces
{
    interface INetworkService
    {
        Task<string> Get(string url);

        Task<string> POST(string url, string requestBody);

        Task<string> POST2(string url, string requestBody, CancellationToken ctoken = default);
    }
}
