/*
 * Patient entry of a collect request, usable through COM and as a patient XML element with id,
 * name, dateofbirth and gender children.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.Input
{
    [XmlRoot(ElementName = "patient")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E8C13B76-0F52-4A9D-B3E4-7D26A1F85C0B")]
    public class CollectImagesPatient : ICollectImagesPatient
    {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// DataType "date" keeps only the date part in xsd:date form, e.g. 2026-01-02; an unset
        /// value is written as 0001-01-01.
        /// </summary>
        [XmlElement(ElementName = "dateofbirth", DataType = "date")]
        public DateTime Dateofbirth { get; set; }
        [XmlElement(ElementName = "gender")]
        public string Gender { get; set; }
    }
}
