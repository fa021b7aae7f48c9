/*
 * COM dual interface for one image to open: either study, series and instance ids, or a File path
 * alone.
 */
using System.Runtime.InteropServices;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [Guid("1D7F3A58-B6C2-4E90-8A14-95E3C0B7D2F6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOpenImage
    {
        string StudyId { get; set; }
        string SeriesId { get; set; }
        string InstanceId { get; set; }
        string File { get; set; }
    }
}
