/*
 * XML model of a PACS endpoint, with its address, port and AE titles, serialized as a pacs element
 * and exposed to COM.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelraNix.Models.Common.Input
{
    [XmlRoot(ElementName = "pacs")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D1BA6BA5-54E1-498E-AB89-04E11F5B3810")]
    public class MelraNixPacs : IMelraNixPacs
    {
        public MelraNixPacs()
        {
            // Starts non-null, so callers and the serializer get the default titles unless the XML
            // supplies its own.
            AeTitle = new MelraNixTitle();
        }

        [XmlElement(ElementName = "address")]
        public string Address { get; set; }

        [XmlElement(ElementName = "port")]
        public int Port { get; set; }

        [XmlElement(ElementName = "aetitle")]
        public MelraNixTitle AeTitle { get; set; }
    }
}
