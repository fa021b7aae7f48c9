/*
 * An instance element of the collect tool's output, carrying only its id attribute.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.XML
{
    [XmlRoot(ElementName = "instance")]
    public class CollectImagesInstance
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
    }
}
