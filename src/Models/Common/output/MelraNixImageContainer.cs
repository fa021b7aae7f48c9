/*
 * One image in an acquire or collect response, with its DICOM ids, file data, content type, a
 * per-image Error and a 3D flag.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.output
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5E0B9D47-2C81-4F3A-A6D5-1B7E4C8F2A93")]
    public class MelraNixImageContainer : IMelraNixImageContainer
    {
        public string StudyId { get; set; }
        public string SeriesId { get; set; }
        /// <summary>
        /// In collect results this is the last instance of the series, while XRayInstanceId holds
        /// the first, as the collect tests check.
        /// </summary>
        public string DentadminInstanceId { get; set; }
        public string XRayInstanceId { get; set; }
        public string FileName { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Null when the image could not be read or downloaded; Error then holds the reason.
        /// </summary>
        public byte[] Data { get; set; }
        public string ContentType { get; set; }
        public string Error { get; set; }
        public bool Is3D { get; set; }
    }
}
