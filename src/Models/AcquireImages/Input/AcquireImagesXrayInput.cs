/*
 * Request model for acquiring images, serialized under an XRAY root; WadoPort and the other
 * request members come from the MelraNixRequest base, and COM clients reach it only through its
 * interfaces since no class interface is generated.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.AcquireImages.Input
{
    [XmlRoot(ElementName = "XRAY")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5874C91A-B5DD-4470-8C49-8D18282474F7")]
    public class AcquireImagesXrayInput : MelraNixRequest, IAcquireImagesXrayInput
    {

        /// <summary>
        /// Nested objects are created up front so callers can fill their fields without null
        /// checks; WadoPort starts at 8080 unless a caller overwrites it.
        /// </summary>
        public AcquireImagesXrayInput()
        {
            Pacs = new MelraNixPacs();
            Physician = new MelraNixPhysician();
            Patient = new MelraNixPatient();
            Institution = "VALVIVEX Radiology";
            WadoPort = 8080;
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
