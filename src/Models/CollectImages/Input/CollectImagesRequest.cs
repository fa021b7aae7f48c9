/*
 * Query request for collecting images, serialized under a query root; COM clients reach it only
 * through its interfaces, and the WADO and full-name members come from MelraNixRequest.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.Input;
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.Input
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("A67E276D-B4B5-415F-9007-D954C1C2A636")]
    [XmlRoot(ElementName="query")]
    public class CollectImagesRequest : MelraNixRequest , ICollectImagesRequest
    {
        /// <summary>
        /// Starts with no patients and an empty pacs object.
        /// </summary>
        public CollectImagesRequest()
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
