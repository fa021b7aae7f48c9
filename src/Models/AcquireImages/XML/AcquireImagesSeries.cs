/*
 * Series node of an acquire-images response, with the uid as an attribute, modality and
 * first_instance as child elements, and one instance element per entry of Instance.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.AcquireImages.XML
{
    [XmlRoot(ElementName = "series")]
    public class AcquireImagesSeries
    {

        public AcquireImagesSeries()
        {
            // An empty array means a series built in code never has a null Instance.
            Instance = new AcquireImagesInstance[] { };
        }

        [XmlElement(ElementName = "modality")]
        public string Modality { get; set; }

        [XmlElement(ElementName = "instance")]
        public AcquireImagesInstance[] Instance { get; set; }

        [XmlElement(ElementName = "first_instance")]
        public string firstInstance { get; set; }

        [XmlAttribute(AttributeName = "uid")]
        public string Uid { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
