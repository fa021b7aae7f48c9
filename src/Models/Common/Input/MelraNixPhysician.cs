using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MelraNix.Models.Common.Input
{
    /// <summary>
    /// COM clients reach this only through IMelraNixPhysician; only first and last name are sent.
    /// </summary>
    [XmlRoot(ElementName = "physician")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7232856B-E861-4EA3-9BB2-EC5F5D446BF1")]
    public class MelraNixPhysician : IMelraNixPhysician
    {
        [XmlElement(ElementName = "FirstName")]
        public string FirstName { get; set; }
        [XmlElement(ElementName = "LastName")]
        public string LastName { get; set; }
    }
}
