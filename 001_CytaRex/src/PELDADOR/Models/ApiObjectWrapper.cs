using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PELDADOR.Models
{
    /// <summary>
    /// Carries request or response fields as a token dictionary that is serialized or filled as a
    /// whole.
    /// </summary>
    public class ApiObjectWrapper
    {
        private const string TOKEN_STATUS = "status";
        private const string TOKEN_SUCCESS = "success";


        private Dictionary<string, object> dictionary = new Dictionary<string, object>();

        [JsonProperty(PropertyName = "jsessionId", NullValueHandling = NullValueHandling.Ignore)]
        public string SessionId { get; set; }

        private Dictionary<string, object> tokensDictionary;

        /// <summary>
        /// Private, so instances come only from the two factory methods.
        /// </summary>
        ApiObjectWrapper()
        {
            tokensDictionary = new Dictionary<string, object>();
        }
        /**************
       *
       * This function adds the needed token for the object as well as all the default token in case of a response object
       *
       * */
        public static ApiObjectWrapper GetResponseObjectWrapper()
        {
            ApiObjectWrapper wrapper = new ApiObjectWrapper();
            wrapper.AddToken(TOKEN_STATUS, null);
            wrapper.AddToken(TOKEN_SUCCESS, false);
            return wrapper;
        }

        /*
        *
        * This function is used to make a request An object wrapper without any default token
        * 
        * */
        public static ApiObjectWrapper GetRequestObjectWrapper()
        {

            return new ApiObjectWrapper();
        }
        /****************
         * This is the general addToken function so that an object wrapper can add the tokens it needs
         * 
         * */
        public void AddToken(string token, object value)
        {
            // Dictionary.Add throws on a duplicate, so each token can be added only once per
            // wrapper.
            tokensDictionary.Add(token, value);
        }
        /*************************
        * This is a general GetTokenValue function 
        * 
        * **********************/
        public object GetTokenValue(string token)
        {
            if (tokensDictionary.ContainsKey(token))
                return tokensDictionary[token];
            else
                return null;

        }

        /*
         * The following 2 attributes are response specific attributes as all responses should contain those 2  attributes.
         * */
        [JsonIgnore]
        public bool Success
        {
            get
            {
                // Throws if the tokens lack "success", or if its text is not "true" or "false" in
                // any case.
                return bool.Parse(tokensDictionary[TOKEN_SUCCESS].ToString()) == true;
            }
        }

        [JsonIgnore]
        public string Status
        {
            get
            {
                // Also throws when "status" is missing from the parsed tokens.
                if (tokensDictionary[TOKEN_STATUS] != null)
                    return tokensDictionary[TOKEN_STATUS].ToString();
                return null;
            }
        }


        /*
        * This function parses the web response into its raw data structure. This is done so the parser doesn't have to deal with anything but the data object
        * 
        * 
        * */
        public async Task<ApiObjectWrapper> ParseResponse(string webResponse)
        {
            // Replaces the whole dictionary, so earlier tokens, defaults included, are dropped. A
            // JSON "null" body leaves it null.
            tokensDictionary = await Task.Factory.StartNew(() =>
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(webResponse);
            });
            return this;
        }
        /*
        * Another request specific function, which binds the request object into a json string to be sent through a web request
        * 
        * 
        * */
        public async Task<string> SerializeRequest()
        {
            return await Task.Factory.StartNew(() =>
            {
                return JsonConvert.SerializeObject(this.tokensDictionary);
            });
        }


    }
}
