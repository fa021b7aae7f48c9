/*
 * One image instance in an acquire-images response; number, file and uid map to XML, while Data is
 * excluded from serialization and can only be filled in code.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.AcquireImages.XML
{
    public class AcquireImagesInstance
    {
        [XmlElement(ElementName = "number")]
        public int Number { get; set; }

        [XmlElement(ElementName = "file")]
        public string File { get; set; }

        [XmlIgnore]
        public byte[] Data { get; set; }

        [XmlAttribute(AttributeName = "uid")]
        public string Uid { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
