/*
 * Root XRAY document of an acquire-images response, holding one study element per entry of
 * Studies, which starts empty rather than null.
 */
using System.Xml.Serialization;

namespace MelraNix.Models.AcquireImages.XML
{
    [XmlRoot(ElementName="XRAY")]
    public class AcquireImagesXrayOutput
    {
        public AcquireImagesXrayOutput()
        {
            Studies = new AcquireImagesStudy[]{};
        }
        [XmlElement("study")]
        public AcquireImagesStudy[] Studies { get; set; }
    }
}
