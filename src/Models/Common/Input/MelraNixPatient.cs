using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelraNix.Models.Common.Input
{
    /// <summary>
    /// Serialized as the "patient" element; COM clients bind through IMelraNixPatient only, since
    /// no class interface is generated.
    /// </summary>
    [XmlRoot(ElementName = "patient")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("521DEBBC-79F9-401A-AFCA-F63EE8C0D9E0")]
    public class MelraNixPatient : IMelraNixPatient
    {
        
        [XmlElement(ElementName = "PatientID")]
        public string PatientId { get; set; }
        [XmlElement(ElementName = "FirstName")]
        public string FirstName { get; set; }
        [XmlElement(ElementName = "LastName")]
        public string LastName { get; set; }
        /// <summary>
        /// DataType "date" writes only the calendar date, so any time of day is dropped on
        /// serialization.
        /// </summary>
        [XmlElement(ElementName = "BirthDate", DataType = "date")]
        public DateTime BirthDate { get; set; }
        [XmlElement(ElementName = "Gender")]
        public string Gender { get; set; }
    }
}
