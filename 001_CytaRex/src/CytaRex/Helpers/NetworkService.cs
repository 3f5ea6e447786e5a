using CytaRex.Exceptions;
using CytaRex.Interfaces;
using CytaRex.Localization;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.Helpers
{
    /// <summary>
    /// Single shared instance reached through sharedService(). The static responseCookies field
    /// holds the session cookies that later requests send back.
    /// </summary>
    public sealed class NetworkService : INetworkService
    {
        private static readonly NetworkService sharedNetworkService = new NetworkService();
        public static NetworkService sharedService() { return sharedNetworkService; }
        /// <summary>
        /// Stored cookies are attached to, and read back from, this host only.
        /// </summary>
        private Uri uri = new Uri(new Uri(ServiceUrls.PELDADORLogin), "/");

        /// <summary>
        /// The alert task is not awaited, so execution continues immediately.
        /// Application.Current.MainPage must already be set.
        /// </summary>
        public void fireAlert(string title, string alert)
        {
            Application.Current.MainPage.DisplayAlert(title, alert, "OK");
        }
        /// <summary>
        /// Returns the body. Returns "" when offline and null when the request or the status check
        /// fails.
        /// </summary>
        public async Task<string> Get(string url)
        {
            if (IsNetworkAvailable())
            {
                try
                {
                    HttpClient client = new HttpClient();
                    var response = await client.GetAsync(url);
                    // Only 504, 500 and 404 count as server errors. Any other status, including
                    // 401, returns its body.
                    if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        fireAlert(Messages.Error, ErrorMessages.ServerError);
                        // The catch below catches this, so after the alert the caller receives
                        // null rather than this exception.
                        throw new PPException(PELDADOR.Enums.PPExceptionType.UnAutherizedUSerException, "");
                    }
                    var result = await response.Content.ReadAsStringAsync();
                    return result;
                }
                catch (Exception e)
                {
                    ExceptionHandler.ExcCatch(e);
                    return null;
                }
            }
            else
            {
                fireAlert(Messages.Error, ErrorMessages.NetworkError);
                return "";
            }
        }
        public bool IsNetworkAvailable()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
        /// <summary>
        /// Unlike Get, failures reach the caller as PPException: no network, 504/500/404, or 401.
        /// Transport errors propagate uncaught.
        /// </summary>
        public async Task<string> POST(string url, string requestBody)
        {
            if (IsNetworkAvailable())
            {
                HttpClient client = new HttpClient();
                var clientRequest = new HttpRequestMessage(HttpMethod.Post, url);
                clientRequest.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var content = new StringContent(requestBody);
                clientRequest.Content = content;
                clientRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                var response = await client.SendAsync(clientRequest);
                if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    fireAlert(Messages.Error, ErrorMessages.ServerError);
                    throw new PPException(PELDADOR.Enums.PPExceptionType.NetworkException, ErrorMessages.ServerError);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // A 401 shows the same server-error alert but throws the unauthorized type.
                    fireAlert(Messages.Error, ErrorMessages.ServerError);
                    throw new PPException(PELDADOR.Enums.PPExceptionType.UnAutherizedUSerException, "");
                }
                var result = await response.Content.ReadAsStringAsync();
                return result;
            }
            else
            {
                fireAlert(Messages.Error, ErrorMessages.NetworkError);
                throw new PPException(PELDADOR.Enums.PPExceptionType.NetworkNotAvailableException, ErrorMessages.NetworkError);
            }
        }

        /// <summary>
        /// Shared by every instance and method. Null means no session yet, so the next successful
        /// cookie-aware call captures whatever its container holds.
        /// </summary>
        public static IEnumerable<System.Net.Cookie> responseCookies;
        /// <summary>
        /// After clearing, the next LoginJson or POST2 sends no cookies and stores the fresh set it
        /// receives.
        /// </summary>
        public void emptyCookies()
        {
            responseCookies = null;
        }

        /// <summary>
        /// Has no network check, cookies or status handling. The body is returned whatever the
        /// status.
        /// </summary>
        public async Task<string> MarsadJsonRequest(string url, MarsadSaveDataModel model)
        {
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
                var responseString = await response.Content.ReadAsStringAsync();
                return responseString;
            }
        }

        /// <summary>
        /// Posts the model as JSON with the stored cookies. Returns "" when offline or on
        /// 504/500/404/401. Those statuses are reported to App Center without an alert.
        /// </summary>
        public async Task<string> LoginJson(string url, Login model)
        {
            CookieContainer cookies = new CookieContainer();
            HttpClientHandler handler = new HttpClientHandler();
            handler.CookieContainer = cookies;
            using (var client = new HttpClient(handler))
            {
                var httpContent = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                // Replays the saved cookies so the server sees the existing session. This runs
                // before the network check.
                if (responseCookies != null)
                {
                    foreach (System.Net.Cookie responseCookie in responseCookies)
                    {
                        cookies.Add(uri, responseCookie);
                    }
                }
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var response = await client.PostAsync(url, httpContent);

                    if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        PPException ex = new PPException(PELDADOR.Enums.PPExceptionType.NetworkException, ErrorMessages.ServerError);
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        return "";
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        PPException ex = new PPException(PELDADOR.Enums.PPExceptionType.UnAutherizedUSerException, "");
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        return "";
                    }
                    else if (responseCookies == null)
                        responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                    else
                    {
                        // Once cookies are stored, only the login address may replace them. Other
                        // calls keep the stored set even if the server sent new cookies.
                        if (url == ServiceUrls.PELDADORLogin)
                        {
                            responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                        }
                    }
                    var result = await response.Content.ReadAsStringAsync();
                    return result;
                }
                else
                {
                    return "";
                }

            }
        }


        /// <summary>
        /// Same flow as the Login overload. The difference is that two login addresses may refresh
        /// the stored cookies.
        /// </summary>
        public async Task<string> LoginJson(string url, CLoginModel model)
        {
            CookieContainer cookies = new CookieContainer();
            HttpClientHandler handler = new HttpClientHandler();
            handler.CookieContainer = cookies;
            using (var client = new HttpClient(handler))
            {
                var httpContent = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                if (responseCookies != null)
                {
                    foreach (System.Net.Cookie responseCookie in responseCookies)
                    {
                        cookies.Add(uri, responseCookie);
                    }
                }

                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var response = await client.PostAsync(url, httpContent);
                    if (response?.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response?.StatusCode == System.Net.HttpStatusCode.InternalServerError || response?.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        PPException ex = new PPException(PELDADOR.Enums.PPExceptionType.NetworkException, ErrorMessages.ServerError);
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        return "";
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        PPException ex = new PPException(PELDADOR.Enums.PPExceptionType.UnAutherizedUSerException, "");
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        return "";
                    }
                    else if (responseCookies == null)
                        responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                    else
                    {
                        // Either login endpoint replaces the stored session cookies.
                        if (url == ServiceUrls.PELDADORLogin || url == new Uri(uri, "/WS/CMS.asmx/CLogin").AbsoluteUri)
                        {
                            responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                        }
                    }
                    var result = await response.Content.ReadAsStringAsync();
                    return result;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Form-encoded post. Returns the body, or "" when offline, on 504/500/404/401 (with an
        /// alert), on cancellation, or on any exception (tracked in App Center).
        /// </summary>
        public async Task<string> POST2(string url, string requestBody, CancellationToken ctoken = default(CancellationToken))
        {
            if (IsNetworkAvailable())
            {
                try
                {
                    CookieContainer cookies = new CookieContainer();
                    HttpClientHandler handler = new HttpClientHandler();
                    handler.CookieContainer = cookies;
                    HttpClient client = new HttpClient(handler);
                    var clientRequest = new HttpRequestMessage(HttpMethod.Post, url);

                    var content = new StringContent(requestBody, Encoding.UTF8);

                    // Login and device-list calls go out without the stored cookies, so they start
                    // without a session.
                    if (url != ServiceUrls.PELDADORLogin && url != ServiceUrls.PELDADORLoadUserDevices && responseCookies != null)
                    {
                        foreach (System.Net.Cookie responseCookie in responseCookies)
                        {
                            cookies.Add(uri, responseCookie);
                        }
                    }

                    clientRequest.Content = content;
                    // Replaces the text/plain type set by StringContent, and with it the charset
                    // parameter.
                    clientRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                    // Length is in UTF-8 bytes, not characters. For example, "é" is 1 character
                    // but 2 bytes.
                    var data = Encoding.UTF8.GetBytes(requestBody);
                    clientRequest.Content.Headers.ContentLength = data.Length;

                    HttpResponseMessage response = await client.SendAsync(clientRequest, ctoken);
                    if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        fireAlert(Messages.Error, ErrorMessages.ServerError);
                        return "";
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        fireAlert(Messages.Error, ErrorMessages.ServerError);
                        return "";
                    }
                    var result = await response.Content.ReadAsStringAsync();
                    // Cookies are captured only after a non-error reply has been read. The error
                    // branches above return before this point.
                    if (responseCookies == null)
                        responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                    else
                    {
                        if (url == ServiceUrls.PELDADORLogin)
                        {
                            responseCookies = cookies.GetCookies(this.uri).Cast<Cookie>();
                        }
                    }
                    return result;
                }
                catch (Exception E)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(E);
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Unwraps a {"Table":[...]} reply. For example, {"Table":[{"a":1}]} becomes {"a":1}. With
        /// two rows the result is {"a":1},{"a":2}, a list rather than a single JSON value.
        /// </summary>
        public string removeTableFromJsonResponse(string jsonResponse)
        {
            if (jsonResponse.StartsWith("{\"Table\":["))
            {
                jsonResponse = jsonResponse.Replace("{\"Table\":[", "");
                // Removes the two characters before the last one. This expects the text to end
                // exactly in "]}", with no trailing whitespace.
                return jsonResponse.Remove(jsonResponse.Count()-3,2);
            }
            return jsonResponse;
        }

    }
}
