/*
 * Fetches the news feed through the public helper, copies its channels into this Rss instance and
 * returns itself, or null when the fetch gives null.
 */
using System.Threading.Tasks;
using PELDADOR.Helpers;
using PELDADOR.Models;

namespace CytaRex.Services.Public
{
    class NewsServ : Rss
    {
        public async Task<NewsServ> GetNews()
        {
            var rss = await PublicServicesHelper.sharedHelper().GetNews();
            if (rss == null)
                return null;
            channels = rss.channels;
            return this;
        }
    }
}
