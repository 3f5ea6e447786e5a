/*
 * Contract for fetching news as an Rss model and for checking the user session asynchronously.
 */
using System.Threading.Tasks;
using PELDADOR.Models;

namespace PELDADOR.Interfaces.Helpers
{
    public interface IPublicServicesHelper
    {
        Task<Rss> GetNews();
        Task<bool> checkUserSession();
    }
}
