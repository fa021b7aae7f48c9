/*
 * Dual COM view of the acquire-images request; Institution is not exposed, so a client binding
 * only through this interface leaves the constructor's default institution in place.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.AcquireImages.Input
{
    [ComVisible(true)]
    [Guid("D03E6326-6ADC-45FC-8904-4BC05B20BECA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAcquireImagesXrayInput
    {
        string MelraNixFullName { get; set; }
        string WadoIpAddress { get; set; }
        int WadoPort { get; set; }
        MelraNixPacs Pacs { get; set; }
        MelraNixPatient Patient { get; set; }
        MelraNixPhysician Physician { get; set; }

    }
}
