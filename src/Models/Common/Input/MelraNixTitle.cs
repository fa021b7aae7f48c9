/*
 * Holds a PACS connection's remote and local AE titles as XML elements, with fixed defaults set by
 * the constructor that XML or COM callers may override.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelraNix.Models.Common.Input
{
    [XmlRoot(ElementName = "aetitle")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0E1D7CD7-718F-4FBC-9956-DA117C09FF98")]
    public class MelraNixTitle
    {
        public MelraNixTitle()
        {
            Remote = "MELRANIX";
            Local = "DentAdmin";
        }

        [XmlElement(ElementName = "remote")]
        public string Remote { get; set; }

        [XmlElement(ElementName = "local")]
        public string Local { get; set; }
    }
}
