/*
 * A study element of the collect tool's output, with id and date attributes plus repeated series
 * elements.
 */
using System;
using System.Xml.Serialization;

namespace MelraNix.Models.CollectImages.XML
{
    [XmlRoot(ElementName = "study")]
    public class CollectImagesStudy
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Parsed as xsd:date, so 2026-01-02 reads as midnight of that day; a value in any other
        /// format fails deserialization.
        /// </summary>
        [XmlAttribute(AttributeName = "date", DataType = "date")]
        public DateTime Date { get; set; }

        [XmlElement(ElementName = "series")]
        public CollectImagesSeries[] Series { get; set; }
    }
}
