/*
 * XmlSerializer model for an ArrayOfString root in the tempuri namespace: each string child
 * element fills String, and the xsd, xsi and xmlns attributes are captured as plain strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELDADOR.Models
{
    [XmlRootAttribute(ElementName="ArrayOfString", Namespace = "http://tempuri.org/")]
    public class ArrayOfString
    {
        [XmlElement(ElementName = "string", Namespace = "http://tempuri.org/")]
        public List<string> String { get; set; }
        [XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsd { get; set; }
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }
}
