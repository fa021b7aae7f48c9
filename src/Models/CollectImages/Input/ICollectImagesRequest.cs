/*
 * Dual COM view of CollectImagesRequest; it exposes the members inherited from MelraNixRequest
 * alongside pacs and the patient array, each entry of which serializes as one patient element.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.CollectImages.Input
{
    [ComVisible(true)]
    [Guid("2FCC9B79-990C-497D-B8FD-B3A66271ECFA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICollectImagesRequest
    {
        string MelraNixFullName { get; set; }
        string WadoIpAddress { get; set; }
        int WadoPort { get; set; }
        MelraNixPacs Pacs { get; set; }
        CollectImagesPatient[] Patient { get; set; }
    }
}
