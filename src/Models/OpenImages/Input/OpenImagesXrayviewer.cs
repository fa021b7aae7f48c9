/*
 * Root XML document written for and read back from the viewer tool, holding status, error, PACS
 * settings, the image list and a compare flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.OpenImages.Input
{
    [XmlRoot(ElementName = "xrayviewer")]
    public class OpenImagesXrayviewer
    {
        public OpenImagesXrayviewer()
        {
            Image = new List<OpenImagesImage>();
        }

        [XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [XmlElement(ElementName = "error")]
        public string Error { get; set; }

        [XmlElement(ElementName = "pacs")]
        public MelraNixPacs Pacs { get; set; }

        [XmlElement(ElementName = "image")]
        public List<OpenImagesImage> Image { get; set; }

        [XmlElement(ElementName = "compare")]
        public bool? Compare { get; set; }

        /// <summary>
        /// XmlSerializer finds this method by name, so a null Compare writes no compare element at
        /// all.
        /// </summary>
        public bool ShouldSerializeCompare() => Compare.HasValue;
    }
}
