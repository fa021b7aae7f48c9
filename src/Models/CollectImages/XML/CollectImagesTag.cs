using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.XML
{
    /// <summary>
    /// A tag element of a series; nothing reads its content.
    /// </summary>
    [XmlRoot(ElementName = "tag")]
    public class CollectImagesTag
    {
    }
}
