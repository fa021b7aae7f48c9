/*
 * Response to a collect-images query, sharing the query root name with the request; it carries
 * status, error text and one study element per array entry, starting empty.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.XML
{
    [XmlRoot(ElementName = "query")]
    public class CollectImageListResponse 
    {
        public CollectImageListResponse()
        {
            Study = new CollectImagesStudy[] {};
        }
        [XmlElement(ElementName="status")]
        public string Status { get; set; }
        [XmlElement(ElementName = "error")]
        public string Error { get; set; }
        [XmlElement("study")]
        public CollectImagesStudy[] Study { get; set; }
    }
}
