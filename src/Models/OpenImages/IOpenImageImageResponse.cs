/*
 * COM dual interface for the open job's result: an overall Error and the images the job reports
 * back.
 */
using System.Runtime.InteropServices;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [Guid("6C0E84B2-3F19-4D7A-9B5E-A2F81D46C3E7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOpenImageImageResponse
    {
        string Error { get; set; }
        OpenImage[] Images { get; set; }
    }
}
