/*
 * Base for the service helpers: holds the service password constant, strips the XML string wrapper
 * from web-service replies to expose their JSON, and deserializes whole XML replies into a given
 * type.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CytaRex.Services.Common;

namespace PELDADOR.Core.Helpers
{
    public class BaseHelper
    {
        public const string PASS = "SERVICE_PASSWORD";

        protected string getJSON(string response)
        {
            // The text between the namespace's closing quote-and-bracket and the next </string> is
            // returned, so <string xmlns="...">[1]</string> gives [1]. With no wrapper or with
            // several it gives "No Result"; a null response throws in Split.
            var separator = "\"http://tempuri.org/\">";
            var result = response.Split(new string[] { separator }, StringSplitOptions.None);
            separator = "</string>";
            if (result.Length == 2)
                return result[1].Split(new string[] { separator }, StringSplitOptions.None)[0];
            else
                return "No Result";
        }

        /// <summary>
        /// Reads xml as modelType with the given root element in that namespace; any error is
        /// reported and gives null.
        /// </summary>
        public object MapXML(string xml, string elementName, Type modelType)
        {
            try
            {
                var root = new XmlRootAttribute();
                root.ElementName = elementName;
                root.Namespace = "http://tempuri.org/";
                root.IsNullable = true;

                var ser = new XmlSerializer(modelType, root);
                object ret;

                using (TextReader reader = new StringReader(xml))
                {
                    ret = ser.Deserialize(reader);
                }

                return ret;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
