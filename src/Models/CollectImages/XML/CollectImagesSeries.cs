/*
 * Series node of a collect-images response; unlike AcquireImagesSeries, the series key is an id
 * attribute and modality is an attribute rather than an element.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.XML
{
    [XmlRoot(ElementName = "series")]
    public class CollectImagesSeries
    {
        public CollectImagesSeries()
        {
            // Both arrays start empty so a series built in code has no null collection; each entry
            // becomes its own instance or tag element.
            Instances = new CollectImagesInstance[]{ };
            Tag = new CollectImagesTag[]{ };
        }
        [XmlElement(ElementName = "instance")] public CollectImagesInstance[] Instances { get; set; }

        [XmlElement(ElementName = "first_instance")]
        public string FirstInstance { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "modality")]
        public string Modality { get; set; }

        [XmlElement(ElementName = "tag")]
        public CollectImagesTag[] Tag { get; set; }
    }
}
