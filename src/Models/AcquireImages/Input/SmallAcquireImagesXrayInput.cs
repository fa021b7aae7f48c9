/*
 * Plain XML twin of AcquireImagesXrayInput with the same XRAY root and child elements; it is not
 * COM-visible and does not derive from MelraNixRequest, so no inherited request members are
 * serialized.
 */
using System.Xml.Serialization;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.AcquireImages.Input
{
    [XmlRoot(ElementName = "XRAY")]
    public class SmallAcquireImagesXrayInput
    {

        /// <summary>
        /// Same defaults as the full input, except that no WadoPort exists here to set.
        /// </summary>
        public SmallAcquireImagesXrayInput()
        {
            Pacs = new MelraNixPacs();
            Physician = new MelraNixPhysician();
            Patient = new MelraNixPatient();
            Institution = "VALVIVEX Radiology";
        }
        
        [XmlElement(ElementName = "patient")]
        public MelraNixPatient Patient { get; set; }

        [XmlElement(ElementName = "physician")]
        public MelraNixPhysician Physician { get; set; }

        [XmlElement(ElementName = "Institution")]
        public string Institution { get; set; }

        [XmlElement(ElementName = "pacs")]
        public MelraNixPacs Pacs { get; set; }
    }

}
