/*
 * COM-visible result of opening images: an error text and the images the viewer reported, starting
 * as an empty array rather than null.
 */
using System.Runtime.InteropServices;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("702627D4-84F2-423C-A226-CEB8B5199F9E")]
    public class OpenImageImageResponse : IOpenImageImageResponse
    {
        public OpenImageImageResponse()
        {
            Images = new OpenImage[0];
        }
        public string Error { get; set; }

        public OpenImage[] Images { get; set; }
    }
}
