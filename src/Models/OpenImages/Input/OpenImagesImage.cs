/*
 * XML model of one image exchanged with the viewer tool: study, series and instance identifiers
 * plus a file path, each a child element.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.OpenImages.Input
{
    [XmlRoot(ElementName = "image")]
    public class OpenImagesImage
    {
        [XmlElement(ElementName = "study")]
        public string Study { get; set; }
        [XmlElement(ElementName = "series")]
        public string Series { get; set; }
        [XmlElement(ElementName = "instance")]
        public string Instance { get; set; }
        [XmlElement(ElementName = "file")]
        public string File { get; set; }
    }
}
