/*
 * Declares the dual COM interface, usable by early binding or through IDispatch, that exposes the
 * three image operations; each takes one request model and returns its own response type.
 */
using System;
using System.Runtime.InteropServices;
using MelraNix.Models.AcquireImages.Input;
using MelraNix.Models.AcquireImages.Output;
using MelraNix.Models.CollectImages.Input;
using MelraNix.Models.CollectImages.Output;
using MelraNix.Models.OpenImages;

namespace MelraNix
{
    [ComVisible(true)]
    [Guid("5BC3C96D-39DF-46F6-AB8D-0691C8FC8237")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IXRayServer
    {
        AcquireImagesXrayResponse AcquireImages(AcquireImagesXrayInput aRequest);
        CollectImageImageResponse  CollectImages(CollectImagesRequest aRequest);
        OpenImageImageResponse OpenImage(OpenImageRequest aRequest);
    }
}
