/*
 * Maps XML onto classes for XmlSerializer: an rss document made of channel and item elements, and
 * a DataSet root exposing a diffgram element. FromXmlString parses a whole string into an Rss
 * graph in one call. Element names in the attributes, not the C# names, decide what is read, so
 * renaming an attribute argument changes which XML is matched.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading.Tasks;

namespace PELDADOR.Models
{
    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class DataSet
    {
        public diffgram diffgramField;
        /// <summary>
        /// Reads the diffgram element from the diffgram namespace rather than the tempuri namespace
        /// declared on the class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1")]
        public diffgram diffgram
        {
            get
            {
                return this.diffgramField;
            }
            set
            {
                this.diffgramField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlRootAttribute("rss")]
    [System.Xml.Serialization.XmlTypeAttribute("rss")]
    public class Rss
    {
        /// <summary>
        /// Every channel element directly under rss becomes one entry; the constructor leaves the
        /// array null until the serializer assigns it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("channel", Type = typeof(channel))]
        public channel[] channels { get; set; }
        public Rss()
        {
            channels = null;
        }
        /// <summary>
        /// There is no await, so the parse runs synchronously and the returned task is already
        /// complete; a parse error surfaces as a faulted task rather than a direct throw.
        /// </summary>
        public static async Task<Rss> FromXmlString(string xmlString)
        {
            var stringReader = new StringReader(xmlString);
            var serializer = new XmlSerializer(typeof(Rss));
            // Ignoring DTDs lets a document with a DOCTYPE parse instead of throwing, and a null
            // resolver stops any external resource from being fetched.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var xmlReader = XmlReader.Create(stringReader, settings))
            {
                // XmlSerializer throws InvalidOperationException when the root element is not rss
                // or the XML is malformed.
                return (Rss)serializer.Deserialize(xmlReader);
            }
        }
    }

    /// <summary>
    /// Each child element of an item maps to a string property by name; a child that is absent
    /// leaves its property null.
    /// </summary>
    public class Item
    {
        [System.Xml.Serialization.XmlElementAttribute("title")]
        public string title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("link")]
        public string link { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("imageLink")]
        public string imageLink { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("addedDate")]
        public string addedDate { get; set; }
    }
    public sealed class channel
    {
        [System.Xml.Serialization.XmlElementAttribute("title")]
        public string title { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("link")]
        public string link { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("copyright")]
        public string copyright { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ttl")]
        public string ttl { get; set; }
        /// <summary>
        /// Every item element in the channel becomes one entry of this array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("item", Type = typeof(Item))]
        public Item[] items { get; set; }


        public channel()
        {
            items = null;
        }



    }
}
