/*
 * Sends GET requests to the web service and turns the JSON reply into a WSResponse. GetResponse
 * completes the caller's parameter list in place: it adds session, language and university
 * defaults, appends AppID and blanks null values, then hands off to GetWSResponse. GetWSResponse
 * checks connectivity and can show the shared busy indicator. It then builds the URL from the
 * action and URL-encoded pairs, sends it with a one-minute timeout and parses the body. Failures
 * come back as a WSResponse with IsSuccess false and localized messages. Send failures and empty
 * replies also pass the URL to QueuqeRequest, and once the indicator is shown, every later return
 * path hides it.
 */
using CytaRex.Models;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

using Xamarin.Essentials;

namespace CytaRex.Helpers
{
    public class WSConsumer
    {
        /// <summary>
        /// The list passed in is modified: missing defaults and AppID are added to it and null-like
        /// values are overwritten, so the caller sees these extra entries after the call. Key
        /// checks are exact and case-sensitive, so an entry keyed "sessionid" does not count as
        /// SessionID.
        /// </summary>
        public static async Task<WSResponse> GetResponse(List<KeyValuePair<string, object>> aParameters, string aAction, bool aShowIndicator)
        {
            List<string> lParameters = new List<string>();
            if (!aParameters.Exists(i => i.Key == "SessionID"))
            {
                lParameters.Add("SessionID");
            }
            if (!aParameters.Exists(i => i.Key == "LanguageID"))
            {
                lParameters.Add("LanguageID");
            }
            if (!aParameters.Exists(i => i.Key == "UniversityID"))
            {
                lParameters.Add("UniversityID");
            }
            if (!aParameters.Exists(i => i.Key == "UserSessionID"))
            {
                lParameters.Add("UserSessionID");
            }
            if (lParameters.Count > 0)
            {
                // The session is read once, and only when at least one default is missing;
                // lAccount may be null, and each case below handles that.
                AccountResponse lAccount = UsefulMethods.GetSession();
                foreach (string lStrParameter in lParameters)
                {
                    switch (lStrParameter)
                    {
                        // SessionID and UserSessionID are both filled from the account's
                        // UserSessionID. With no account they become empty strings, but with an
                        // account whose UserSessionID is null the key is left out entirely.
                        case "SessionID":
                            if (lAccount != null)
                            {
                                if (lAccount.UserSessionID != null)
                                {
                                    aParameters.Add(new KeyValuePair<string, object>(lStrParameter, lAccount.UserSessionID));
                                }
                            }
                            else
                            {
                                aParameters.Add(new KeyValuePair<string, object>(lStrParameter, ""));
                            }
                            break;
                        case "UserSessionID":
                            if (lAccount != null)
                            {
                                if (lAccount.UserSessionID != null)
                                {
                                    aParameters.Add(new KeyValuePair<string, object>(lStrParameter, lAccount.UserSessionID));
                                }
                            }
                            else
                            {
                                aParameters.Add(new KeyValuePair<string, object>(lStrParameter, ""));
                            }
                            break;
                        case "LanguageID":
                            // The language code is sent lowercased; for example "EN" becomes "en".
                            aParameters.Add(new KeyValuePair<string, object>(lStrParameter, Constants.Language.ToLower()));
                            break;
                        // Falls back to Constants.CurrentAppID when there is no account, no
                        // University, or a UniversityID of zero or less; for example, a
                        // UniversityID of 0 sends the app ID instead.
                        case "UniversityID":
                            if (lAccount != null)
                            {
                                if (lAccount.University != null && lAccount.University.UniversityID > 0)
                                {
                                    aParameters.Add(new KeyValuePair<string, object>(lStrParameter, lAccount.University.UniversityID));
                                }
                                else
                                {
                                    aParameters.Add(new KeyValuePair<string, object>(lStrParameter, Constants.CurrentAppID));
                                }
                            }
                            else
                            {
                                aParameters.Add(new KeyValuePair<string, object>(lStrParameter, Constants.CurrentAppID));
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // AppID is appended without checking for an existing entry, so it is the last item
            // added here.
            aParameters.Add(new KeyValuePair<string, object>("AppID", Constants.CurrentAppID));
            // Blanking nulls here matters because GetWSResponse calls Value.ToString() on every
            // entry while building the URL. A real null and any value whose text is "null" in any
            // casing (such as "NULL") both become an empty string, whatever the key.
            for (int i = 0; i < aParameters.Count; i++)
            {
                if (aParameters[i].Value == null)
                {
                    aParameters[i] = new KeyValuePair<string, object>(aParameters[i].Key, "");
                }
                else
                {
                    switch (aParameters[i].Value.ToString().ToLower())
                    {
                        case "null":
                            switch (aParameters[i].Key)
                            {
                                case "DrPhoto":
                                    aParameters[i] = new KeyValuePair<string, object>(aParameters[i].Key, "");
                                    break;
                                default:
                                    aParameters[i] = new KeyValuePair<string, object>(aParameters[i].Key, "");
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return await GetWSResponse(aParameters, aAction, aShowIndicator);
        }

        /// <summary>
        /// When this is called directly, the list must be non-null, hold no null values and have at
        /// least one entry, because the URL builder calls ToString on each value and the username
        /// header reads element zero.
        /// </summary>
        public static async Task<WSResponse> GetWSResponse(List<KeyValuePair<string, object>> aParameters, string aAction, bool aShowIndicator)
        {
            // With no connectivity it returns before the indicator is shown, so this path needs no
            // hide.
            bool lInternetStatus = UsefulMethods.CheckInternetStatus();
            if (!lInternetStatus)
            {
                return new WSResponse()
                {
                    IsSuccess = false,
                    ResultMessage = Localization.Common.Common.InternetConnectionFailed,
                    ResultMessageAr = Localization.Common.Common.InternetConnectionFailed,
                    ResultMessageEn = Localization.Common.Common.InternetConnectionFailed
                };
            }

            // The show call is queued on the main thread without being awaited, and the 15 ms
            // delay gives it a brief chance to run before the request starts. If no Indicator
            // exists, one is constructed and discarded, and then Instance is read again.
            if (aShowIndicator)
            {
                Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                {
                    if (Views.Common.Indicator.Instance == null)
                    {
                        _ = new Views.Common.Indicator();
                    }
                    Views.Common.Indicator.Instance.ShowIndicator();
                });
                await Task.Delay(15);
            }

            // A new HttpClient is created and disposed per call. The one-minute timeout makes a
            // stalled request throw inside SendAsync, and that exception lands in the inner catch
            // below.
            using (var client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromMinutes(1);

                // The URL tail starts as the action and gains one key=value pair per parameter,
                // with each value trimmed and URL-encoded. With action "Login" and pairs
                // UserName=" bob " and AppID=3 it becomes "Login&UserName=bob&AppID=3". The first
                // pair starts without an ampersand only when the action is blank.
                string httpReuestData = aAction;
                if (aParameters != null)
                {
                    foreach (var parameter in aParameters)
                    {
                        if (string.IsNullOrWhiteSpace(httpReuestData))
                            httpReuestData = "{0}={1}".Fill(parameter.Key, HttpUtility.UrlEncode(parameter.Value.ToString().Trim()));
                        else
                            httpReuestData = "{0}&{1}={2}".Fill(httpReuestData, parameter.Key, HttpUtility.UrlEncode(parameter.Value.ToString().Trim()));
                    }
                }
                client.DefaultRequestHeaders.Connection.Add("keep-alive");
                string lResponse = "";
                string lStrWSInputParameters = "";
                try
                {
                    // The request address is the current root URL followed directly by the built
                    // tail, with no separator added.
                    string lWSAddress = Constants.GetCurrrentRootUrl();
                    var request = new HttpRequestMessage(HttpMethod.Get, lWSAddress + httpReuestData);
                    request.Headers.Add("WCF_REST_API-CytaRex-App-1", Constants.CurrentAppID.ToString());
                    // The username header is the first parameter's value lowercased, so the order
                    // of entries in the list decides what is sent here.
                    request.Headers.Add("WCF_REST_API_Username_Header", aParameters[0].Value.ToString().ToLower());

                    // Builds a log line of Key:Value pairs joined by colons and masks any key that
                    // contains "SessionID" or "Password". For example, UserName=bob and
                    // SessionID=x give "UserName:bob:SessionID:***".
                    for (int i = 0; i < aParameters.Count; i++)
                    {
                        object lLogValue = aParameters[i].Key.Contains("SessionID") || aParameters[i].Key.Contains("Password") ? "***" : aParameters[i].Value;
                        if (i > 0)
                        {
                            lStrWSInputParameters += ":" + aParameters[i].Key + ":" + lLogValue;
                        }
                        else
                        {
                            lStrWSInputParameters += aParameters[i].Key + ":" + lLogValue;
                        }
                    }

                    // Only send and read failures, including the timeout, reach this catch. They
                    // queue the full URL and report a service failure without crash telemetry.
                    try
                    {
                        HttpResponseMessage e = await client.SendAsync(request);
                        lResponse = await e.Content.ReadAsStringAsync();
                    }
                    catch (Exception ex)
                    {
                        QueuqeRequest(lWSAddress + httpReuestData);
                        if (aShowIndicator)
                        {
                            Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                            {
                                Views.Common.Indicator.Instance.HideIndicator();
                            });
                            await Task.Delay(15);
                        }

                        return new WSResponse()
                        {
                            IsSuccess = false,
                            ResultMessage = string.Format(Localization.Common.Common.ServiceConnectionFailed, aAction) + Constants.UsernameAppendMessage,
                            ResultMessageAr = Localization.Common.Common.ServiceConnectionFailed.Fill(aAction) + Constants.UsernameAppendMessageAr,
                            ResultMessageEn = Localization.Common.Common.ServiceConnectionFailedEn.Fill(aAction) + Constants.UsernameAppendMessageEn
                        };
                    }
                }
                catch (Exception ex)
                {
                    // Failures while preparing the request or building the log line land here and
                    // go to telemetry with the masked parameter log.
                    Telemetry.TrackCrash(ex, lStrWSInputParameters);
                    if (aShowIndicator)
                    {
                        Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                        {
                            Views.Common.Indicator.Instance.HideIndicator();
                        });
                        await Task.Delay(15);
                    }

                    return new WSResponse()
                    {
                        IsSuccess = false,
                        ResultMessage = string.Format(Localization.Common.Common.ServiceConnectionFailed, aAction) + Constants.UsernameAppendMessage,
                        ResultMessageAr = Localization.Common.Common.ServiceConnectionFailed.Fill(aAction) + Constants.UsernameAppendMessageAr,
                        ResultMessageEn = Localization.Common.Common.ServiceConnectionFailedEn.Fill(aAction) + Constants.UsernameAppendMessageEn
                    };
                }
                // An empty or whitespace body is treated as a failed call and its URL is queued,
                // using Constants.RootAddress as the prefix on this path.
                if (string.IsNullOrWhiteSpace(lResponse))
                {
                    QueuqeRequest(Constants.RootAddress + httpReuestData);
                    if (aShowIndicator)
                    {
                        Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                        {
                            Views.Common.Indicator.Instance.HideIndicator();
                        });
                        await Task.Delay(15);
                    }

                    return new WSResponse()
                    {
                        IsSuccess = false,
                        ResultMessage = string.Format(Localization.Common.Common.ServiceConnectionFailed, aAction) + Constants.UsernameAppendMessage,
                        ResultMessageAr = Localization.Common.Common.ServiceConnectionFailed.Fill(aAction) + Constants.UsernameAppendMessageAr,
                        ResultMessageEn = Localization.Common.Common.ServiceConnectionFailedEn.Fill(aAction) + Constants.UsernameAppendMessageEn
                    };
                }

                try
                {
                    // Every backslash in the body is removed before parsing, including any inside
                    // string values.
                    if (lResponse.Contains(@"\"))
                    {
                        lResponse = lResponse.Replace(@"\", "");
                    }

                    WSResponse lWSResponse = JsonConvert.DeserializeObject<WSResponse>(lResponse);
                    // DeserializeObject returns null for a body such as "null", and that case is
                    // reported as a service failure.
                    if (lWSResponse == null)
                    {
                        if (aShowIndicator)
                        {
                            Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                            {
                                Views.Common.Indicator.Instance.HideIndicator();
                            });
                            await Task.Delay(15);
                        }

                        return new WSResponse()
                        {
                            IsSuccess = false,
                            ResultMessage = string.Format(Localization.Common.Common.ServiceConnectionFailed, aAction) + Constants.UsernameAppendMessage,
                            ResultMessageAr = Localization.Common.Common.ServiceConnectionFailed.Fill(aAction) + Constants.UsernameAppendMessageAr,
                            ResultMessageEn = Localization.Common.Common.ServiceConnectionFailedEn.Fill(aAction) + Constants.UsernameAppendMessageEn
                        };
                    }
                    else
                    {
                        // Successful parses are logged with the action, the masked parameters and
                        // the raw response text.
                        Telemetry.TrackEvent("URL", new Dictionary<string, string>
                        {
                            {"URL: ", aAction + ":" + lStrWSInputParameters + "         " + "Response:" + lResponse}
                        });
                        if (aShowIndicator)
                        {
                            Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                            {
                                Views.Common.Indicator.Instance.HideIndicator();
                            });
                            await Task.Delay(15);
                        }

                        return lWSResponse;
                    }
                }
                catch (Exception exp)
                {
                    // Malformed JSON throws from DeserializeObject and ends up here, logged as a
                    // crash with the masked parameters.
                    Telemetry.TrackCrash(exp, lStrWSInputParameters);
                    if (aShowIndicator)
                    {
                        Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                        {
                            Views.Common.Indicator.Instance.HideIndicator();
                        });
                        await Task.Delay(15);
                    }

                    return new WSResponse()
                    {
                        IsSuccess = false,
                        ResultMessage = string.Format(Localization.Common.Common.ServiceConnectionFailed, aAction) + Constants.UsernameAppendMessage,
                        ResultMessageAr = Localization.Common.Common.ServiceConnectionFailed.Fill(aAction) + Constants.UsernameAppendMessageAr,
                        ResultMessageEn = Localization.Common.Common.ServiceConnectionFailedEn.Fill(aAction) + Constants.UsernameAppendMessageEn
                    };
                }
            }
        }

        /// <summary>
        /// Passes the full URL, as both of the first two arguments, together with
        /// Constants.SenderID to ReplaceRequestQueue on a fresh DatabaseConnection.
        /// </summary>
        private static async Task QueuqeRequest(string requestUri)
        {
            DatabaseConnection lDatabaseConnection = new DatabaseConnection();
            await lDatabaseConnection.ReplaceRequestQueue(requestUri, requestUri, Constants.SenderID);
        }
    }
}
