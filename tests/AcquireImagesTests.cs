/*
 * xUnit tests of XRayServer.AcquireImages. The first test runs against the local tools and PACS
 * configured in Tools, using a fresh patient id so results from earlier runs cannot match. The
 * others use Tools.Prepared, so the job parses a fixed output file instead. Together they pin
 * which instances become entries, which entries carry errors, and how a missing output is handled.
 */
using System.IO;
using System.Linq;
using System.Net;
using MelraNix.Models.AcquireImages.Input;
using MelraNix.Models.Common.Input;
using Xunit;

namespace MelraNix.Tests
{
    public class AcquireImagesTests
    {
        [Fact]
        public void AcquiredImagesAreStoredAndDownloadedAsJpeg()
        {
            var patientId = Tools.NewPatientId();

            var response = Tools.Acquire(patientId);

            Assert.Null(response.Error);
            Assert.Equal(2, response.Images.Length);
            // Both images must share one study/series pair while having different instance ids.
            Assert.Single(response.Images.Select(aX => aX.StudyId + "/" + aX.SeriesId).Distinct());
            Assert.NotEqual(response.Images[0].DentadminInstanceId, response.Images[1].DentadminInstanceId);
            // Asks the local server's find endpoint for every instance of this patient. The raw
            // JSON text is then searched for each instance id, which shows the image was stored.
            var stored = new WebClient().UploadString("http://127.0.0.1:8080/tools/find",
                $"{{\"Level\":\"Instance\",\"Expand\":true,\"Query\":{{\"PatientID\":\"{patientId}\"}}}}");
            foreach (var image in response.Images)
            {
                Assert.Null(image.Error);
                // 0xFF 0xD8 is the JPEG start-of-image marker, so Data must hold a JPEG.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, image.Data.Take(2));
                Assert.Contains(image.DentadminInstanceId, stored);
            }
        }

        [Fact]
        public void FailedDownloadIsAnEntryLocalFileIsReadAndFirstInstanceSeriesIs3D()
        {
            var local = Path.GetTempFileName();
            File.WriteAllBytes(local, new byte[] { 1, 2, 3 });
            var tool = Tools.Prepared("<XRAY><study uid=\"1.2.3\">" +
                                      "<series uid=\"1.2.3.4\"><modality>IO</modality><instance uid=\"1.2.3.4.5\"><number>1</number></instance>" +
                                      $"<instance uid=\"1.2.3.4.8\"><number>2</number><file>{local}</file></instance></series>" +
                                      "<series uid=\"1.2.3.6\"><first_instance>1.2.3.6.7</first_instance></series>" +
                                      "</study></XRAY>", out _);

            var response = new XRayServer().AcquireImages(Tools.Fill(new AcquireImagesXrayInput { Patient = new MelraNixPatient { PatientId = "P1" } }, tool));

            Assert.Null(response.Error);
            // Entries follow document order: one per instance, then one for the first_instance
            // series.
            Assert.Equal(new[] { "1.2.3.4.5", "1.2.3.4.8", "1.2.3.6.7" }, response.Images.Select(aX => aX.DentadminInstanceId));
            Assert.NotNull(response.Images[0].Error);
            Assert.Null(response.Images[0].Data);
            Assert.False(response.Images[0].Is3D);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.Images[1].Data);
            Assert.Equal("1.2.3.4", response.Images[1].SeriesId);
            Assert.True(response.Images[2].Is3D);
        }

        /// <summary>
        /// A series with neither instance nor first_instance fails the whole job with that message
        /// and returns no images. With no output file at all (null), the job returns no error and
        /// no images.
        /// </summary>
        [Theory]
        [InlineData("<XRAY><study uid=\"1.2.3\"><series uid=\"1.2.3.4\"/></study></XRAY>", "there should be always an instanceId")]
        [InlineData(null, null)]
        public void SeriesWithoutInstanceIsAnErrorAndNoOutputIsNoImages(string aOutput, string aError)
        {
            var tool = Tools.Prepared(aOutput, out _);

            var response = new XRayServer().AcquireImages(Tools.Fill(new AcquireImagesXrayInput { Patient = new MelraNixPatient { PatientId = "P1" } }, tool));

            Assert.Equal(aError, response.Error);
            Assert.Empty(response.Images);
        }
    }
}
