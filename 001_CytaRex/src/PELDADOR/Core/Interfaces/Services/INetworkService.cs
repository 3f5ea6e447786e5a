/*
 * Contract for fetching a URL or posting a request body to it, each returning the response as a
 * string task; POST2 also takes a cancellation token that defaults to none.
 */
using System.Threading.Tasks;

namespace PELDADOR.Core.Interfaces.Services
{
    public interface INetworkService
    {
        Task<string> Get(string url);

        Task<string> POST(string url, string requestBody);

        Task<string> POST2(string url, string requestBody, System.Threading.CancellationToken ctoken = default(System.Threading.CancellationToken));
    }
}
