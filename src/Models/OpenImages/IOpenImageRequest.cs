/*
 * Dual COM view of an open-image request: full name, WADO address and port, a patient id, the pacs
 * settings and the array of images to open.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [Guid("446E1F35-7967-4909-9CAF-DE19B3170F09")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOpenImageRequest
    {
        string MelraNixFullName { get; set; }
        string WadoIpAddress { get; set; }
        string PatientId { get; set; }
        int WadoPort { get; set; }
        MelraNixPacs Pacs { get; set; }
        OpenImage[] Images { get; set; }

    }
}
