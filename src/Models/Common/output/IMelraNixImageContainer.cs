/*
 * Dual COM interface for one returned image: its study, series and two instance identifiers, file
 * name, date, raw bytes with a content type, an error text and a 3D flag.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.output
{
    [ComVisible(true)]
    [Guid("3BE18345-232A-4B0A-82DC-29B3E14937DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMelraNixImageContainer
    {
        string StudyId { get; set; }
        string SeriesId { get; set; }
        string DentadminInstanceId { get; set; }
        string XRayInstanceId { get; set; }
        string FileName { get; set; }
        DateTime Date { get; set; }
        byte[] Data { get; set; }
        string ContentType { get; set; }
        string Error { get; set; }
        bool Is3D { get; set; }

    }
}
