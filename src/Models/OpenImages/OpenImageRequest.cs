/*
 * COM-visible open-image request that adds a patient id, PACS settings and images to the base
 * request; the constructor starts Images empty and Pacs with default titles.
 */
using System;
using System.Runtime.InteropServices;
using MelraNix.Models.Common.Input;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CAE525C1-4FCA-4EEE-941A-9163024D12F7")]
    public class OpenImageRequest : MelraNixRequest, IOpenImageRequest
    {
        public OpenImageRequest()
        {
            Images = new OpenImage[0];
            Pacs = new MelraNixPacs();
        }

        public string PatientId { get; set; }

        public MelraNixPacs Pacs { get; set; }

        public OpenImage[] Images { get; set; }
    }
}
