/*
 * Dual COM interface with patient fields for collecting images: id, one name string, gender and a
 * DateTime birth date, unlike MelraNixPatient's split first and last names.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MelraNix.Models.CollectImages.Input
{
    [ComVisible(true)]
    [Guid("1329896D-A71B-496C-BC3F-CCA6F3A7A9FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICollectImagesPatient
    {
        string Id { get; set; }
        string Name { get; set; }
        DateTime Dateofbirth { get; set; }
        string Gender { get; set; }

    }
}
