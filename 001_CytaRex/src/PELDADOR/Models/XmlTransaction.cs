/*
 * XmlSerializer mappings for two web service replies: a string root whose text goes into Text, and
 * a boolean root.
 */
using CytaRex.ViewModels;
using System.Xml.Serialization;

namespace PELDADOR.Models
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "string", Namespace = "http://tempuri.org/")]
    public class NewTransaction
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text { get; set; }

    }
    
    /// <summary>
    /// Flag has no members, so deserializing reads only the root and discards its content.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("boolean")]
    [System.Xml.Serialization.XmlTypeAttribute("boolean")]
    public class Flag
    {
    }
}
