/*
 * COM-visible result of the collect job, shaped like the acquire response: an overall Error and an
 * image array that starts empty, so callers can read Length without a null check.
 */
using System.Runtime.InteropServices;
using MelraNix.Models.Common.output;

namespace MelraNix.Models.CollectImages.Output
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D48A6F05-93E2-4B17-8C3A-2F5B7E9D1A60")]
    public class CollectImageImageResponse
    {
        public CollectImageImageResponse()
        {
            // Starts empty so XRayServer can grow it with Array.Resize.
            Images = new MelraNixImageContainer[0];
        }
        public string Error { get; set; }

        public MelraNixImageContainer[] Images { get; set; }
    }
}
