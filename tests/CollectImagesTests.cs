/*
 * xUnit tests of XRayServer.CollectImages. One test runs against the local tools after two
 * acquisitions; the others use Tools.Prepared to supply a fixed query output. They show that each
 * series is collected as one image, that an empty patient list fails the whole job, and that
 * unparsable output is reported on an entry rather than overall.
 */
using System.Linq;
using MelraNix.Models.CollectImages.Input;
using Xunit;

namespace MelraNix.Tests
{
    public class CollectImagesTests
    {
        /// <summary>
        /// One CollectImagesPatient per id; calling it with no ids gives an empty Patient array.
        /// </summary>
        private static CollectImagesRequest Request(params string[] aPatientIds) => new CollectImagesRequest
        {
            Pacs = Tools.Pacs(),
            Patient = aPatientIds.Select(aX => new CollectImagesPatient { Id = aX }).ToArray()
        };

        [Fact]
        public void CollectsTheLastImageOfEachSeriesInOrder()
        {
            var patientId = Tools.NewPatientId();
            // Each Acquire call creates its own study with two images in one series. The collect
            // results are expected in this same study-id order.
            var acquired = new[] { Tools.Acquire(patientId), Tools.Acquire(patientId) }
                .OrderBy(aX => aX.Images[0].StudyId).ToArray();

            var response = new XRayServer().CollectImages(Tools.Fill(Request(patientId)));

            Assert.Null(response.Error);
            Assert.Equal(2, response.Images.Length);
            for (var i = 0; i < 2; i++)
            {
                var image = response.Images[i];
                Assert.Equal(acquired[i].Images[0].StudyId, image.StudyId);
                Assert.Equal(acquired[i].Images[0].SeriesId, image.SeriesId);
                // The collected entry carries the second acquired instance as DentadminInstanceId
                // and the first as XRayInstanceId.
                Assert.Equal(acquired[i].Images[1].DentadminInstanceId, image.DentadminInstanceId);
                Assert.Equal(acquired[i].Images[0].DentadminInstanceId, image.XRayInstanceId);
                Assert.False(image.Is3D);
                Assert.Null(image.Error);
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, image.Data.Take(2));
            }
        }

        [Fact]
        public void NoPatientIsAnError()
        {
            var response = new XRayServer().CollectImages(Tools.Fill(Request()));

            Assert.NotNull(response.Error);
            Assert.Empty(response.Images);
        }

        [Fact]
        public void OutputThatDoesNotParseIsOneEntryWithTheError()
        {
            // Output that is not XML yields a single entry carrying its own Error, while the
            // response Error stays null.
            var tool = Tools.Prepared("no query here", out _);

            var response = new XRayServer().CollectImages(Tools.Fill(Request("P1"), tool));

            Assert.Null(response.Error);
            Assert.NotNull(Assert.Single(response.Images).Error);
        }

        [Fact]
        public void FirstInstanceSeriesIs3D()
        {
            // A series with only first_instance comes back as a 3D image whose instance id is that
            // first_instance value.
            var tool = Tools.Prepared("<query><status>OK</status><study id=\"1.2.3\" date=\"2026-01-02\">" +
                                      "<series id=\"1.2.3.4\" modality=\"CT\"><first_instance>1.2.3.4.5</first_instance></series>" +
                                      "</study></query>", out _);

            var response = new XRayServer().CollectImages(Tools.Fill(Request("P1"), tool));

            var image = Assert.Single(response.Images);
            Assert.True(image.Is3D);
            Assert.Equal("1.2.3.4.5", image.DentadminInstanceId);
        }
    }
}
