/*
 * XML shape of a study element in the acquire tool's output, read by XmlSerializer: a uid
 * attribute and repeated series children.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.AcquireImages.XML
{
    [XmlRoot(ElementName = "study")]
    public class AcquireImagesStudy
    {
        [XmlElement(ElementName = "series")]
        public AcquireImagesSeries[] Series { get; set; }

        [XmlAttribute(AttributeName = "uid")]
        public string Uid { get; set; }
    }
}
