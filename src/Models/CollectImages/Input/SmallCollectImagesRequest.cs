/*
 * XML-only twin of CollectImagesRequest with the same query root, pacs and patient elements, but
 * without COM exposure or the members inherited from MelraNixRequest.
 */
using System.Xml.Serialization;
using MelraNix.Models.Common.Input;


namespace MelraNix.Models.CollectImages.Input
{
    [XmlRoot(ElementName="query")]
    public class SmallCollectImagesRequest
    {
        public SmallCollectImagesRequest()
        {
            Patient = new CollectImagesPatient[] {};
            Pacs = new MelraNixPacs();
        }
        
        [XmlElement(ElementName = "pacs")]
        public MelraNixPacs Pacs { get; set; }
        [XmlElement(ElementName = "patient")]
        public CollectImagesPatient[] Patient { get; set; }
    }
}
