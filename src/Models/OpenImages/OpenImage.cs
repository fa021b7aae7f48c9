/*
 * COM-visible carrier for one image's study, series and instance ids and file path, used in
 * open-image requests and responses.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraNix.Models.OpenImages
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A6F2DFC2-E030-4989-B3AD-F99FB688D661")]
    public class OpenImage : IOpenImage
    {
        public string StudyId { get; set; }
        public string SeriesId { get; set; }
        public string InstanceId { get; set; }
        public string File { get; set; }
    }
}
