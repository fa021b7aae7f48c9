/*
 * xUnit tests of XRayServer.OpenImage. Some run against images acquired on the local PACS; others
 * use a prepared tool whose copied input file shows what the job wrote. They check that found
 * images come back in request order, that a missing instance fails the job and names that
 * instance, and in which cases the input gets a compare element.
 */
using System.Linq;
using System.Xml.Linq;
using MelraNix.Models.OpenImages;
using Xunit;

namespace MelraNix.Tests
{
    public class OpenImageTests
    {
        private static OpenImageRequest Request(params OpenImage[] aImages) => new OpenImageRequest
        {
            Pacs = Tools.Pacs(),
            PatientId = "P1",
            Images = aImages
        };

        [Fact]
        public void OpensImagesFoundAtThePacs()
        {
            var acquired = Tools.Acquire(Tools.NewPatientId()).Images.Select(aX => new OpenImage
            {
                StudyId = aX.StudyId,
                SeriesId = aX.SeriesId,
                InstanceId = aX.DentadminInstanceId
            }).ToArray();

            var response = new XRayServer().OpenImage(Tools.Fill(Request(acquired)));

            Assert.Null(response.Error);
            // Results keep both the order and the ids of the request.
            Assert.Equal(acquired.Select(aX => aX.InstanceId), response.Images.Select(aX => aX.InstanceId));
            Assert.Equal(acquired.Select(aX => aX.SeriesId), response.Images.Select(aX => aX.SeriesId));
        }

        [Fact]
        public void ImageThatCannotBeFoundIsAnError()
        {
            var response = new XRayServer().OpenImage(Tools.Fill(Request(
                new OpenImage { StudyId = "1.2.3", SeriesId = "1.2.3.4", InstanceId = "1.2.3.4.5" })));

            // The error text names the instance that could not be found, and no images are
            // returned.
            Assert.Contains("1.2.3.4.5", response.Error);
            Assert.Empty(response.Images);
        }

        /// <summary>
        /// Images: "id" has ids, "file" only a file, "null" is a null entry.
        /// </summary>
        [Theory]
        [InlineData("id id", true)]
        [InlineData("id", null)]
        [InlineData("id null", null)]
        [InlineData("file file", null)]
        public void CompareOnlyWhenMoreThanOneImageAndOneHasAnInstanceId(string aImages, bool? aCompare)
        {
            // The expected compare value is "true" only for two images that both have ids. One
            // image, a null entry beside an id, or files only leave the element out, so the lookup
            // yields null.
            var tool = Tools.Prepared("<xrayviewer><status>OK</status></xrayviewer>", out var input);
            // Each word becomes one array entry: "id" an image with all three ids, "file" an image
            // with only a file, "null" a null element.
            var images = aImages.Split(' ').Select(aX => aX == "null" ? null : aX == "id"
                ? new OpenImage { StudyId = "1.2.3", SeriesId = "1.2.3.4", InstanceId = "1.2.3.4.5" }
                : new OpenImage { File = "/tmp/image.jpg" }).ToArray();

            var response = new XRayServer().OpenImage(Tools.Fill(Request(images), tool));

            Assert.Null(response.Error);
            // Loads the input.xml that the prepared tool copied from its --inputFile argument.
            Assert.Equal(aCompare?.ToString().ToLowerInvariant(), XDocument.Load(input).Root?.Element("compare")?.Value);
        }
    }
}
