/*
 * Sends GET requests to the Google Maps web host and deserializes the JSON reply into T. GetAsync
 * checks connectivity, builds the query with ToQueryString, fetches the body and converts it.
 * Every failure, including no network, a failed request or a null result, goes to
 * ExceptionHandler.ExcCatch and becomes default(T), so callers get null for reference types
 * instead of an exception.
 */
using CytaRex.Services.Common;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace CytaRex.Models.Public
{
    public class GoogleMapsApiService<T>
    {
        public async Task<T> GetAsync(string endpoint, params ApiParameter[] param)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.None)
                {
                    throw new Exception("لا يوجد اتصال بالانترنت");
                }
                var query = ToQueryString(param);
                HttpClient client = new HttpClient();
                // endpoint is appended right after the host, so it must begin with "/"; a new
                // HttpClient is created on each call.
                string content = await client.GetStringAsync("https://maps.googleapis.com" + endpoint + "?" + query);
                var results = JsonConvert.DeserializeObject<T>(content);
                if (results is null)
                {
                    throw new Exception("حدث خطأ اثناء تحويل النتائج");
                }
                else
                {
                    return results;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return default;
            }
        }

        public string ToQueryString(ApiParameter[] param)
        {
            try
            {
                // Joins each parameter's ToString with "&", e.g. parameters printing "a=1" and
                // "b=2" give "a=1&b=2"; no parameters give "", so the URL ends with "?".
                return string.Join("&", param.Select(x => x.ToString()));
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }
    }
}
