/*
 * Deserializes an XML string into an instance of T with XmlSerializer and returns it typed as
 * object.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PELDADOR.Wrappers
{
    class XmlWrapper<T> where T : class
    {

        public static object FromXmlString(string xmlString, T myT)
        {
            StringReader stringReader = new System.IO.StringReader(xmlString);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // DTD processing is prohibited and no resolver is set, so input containing a DTD makes
            // the reader throw.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return (T)serializer.Deserialize(XmlReader.Create(stringReader, settings));
        }
    }

}
