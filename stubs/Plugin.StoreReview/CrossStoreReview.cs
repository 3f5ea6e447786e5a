// Stand-in for Plugin.StoreReview (not served): prints what the phone would open.
using System;
using System.Threading.Tasks;

namespace Plugin.StoreReview
{
    public sealed class CrossStoreReview
    {
        public static bool IsSupported => true;

        public static CrossStoreReview Current { get; } = new CrossStoreReview();

        /// <summary>
        /// Only prints here; the real plugin shows the review prompt.
        /// </summary>
        public Task RequestReview(bool testMode)
        {
            Console.WriteLine("[phone] open store review");
            return Task.CompletedTask;
        }

        public void OpenStoreListing(string appId) => Console.WriteLine("[phone] open store listing " + appId);
    }
}
