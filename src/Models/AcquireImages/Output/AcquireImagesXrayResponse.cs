/*
 * COM-visible result of the acquire job: an overall Error text plus one MelraNixImageContainer per
 * acquired instance, with the array starting empty rather than null.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.output;

namespace MelraNix.Models.AcquireImages.Output
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7B3E1A92-4D60-4C8F-9F25-E06A8B1C3D74")]
    public class AcquireImagesXrayResponse
    {
        public AcquireImagesXrayResponse()
        {
            // Starts empty so XRayServer can grow it with Array.Resize.
            Images = new MelraNixImageContainer[0];
        }
        public string Error { get; set; }

        public MelraNixImageContainer[] Images { get; set; }
    }
}
