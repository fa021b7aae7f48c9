/*
 * Exposes three COM-visible operations. Each writes a request XML to a per-call temp input file,
 * runs an external helper process chosen through ProgressContext, waits for it to exit and parses
 * its XML output file. AcquireImages and CollectImages then turn the reported studies and series
 * into image containers, reading local files or downloading JPEGs by WADO over HTTP into temp
 * files. OpenImage only maps the viewer's reply back into OpenImage objects. Every operation holds
 * its ProgressContext in a using block, so the process handle and both XML files are released when
 * the call ends. Most failures become the response's Error text, but a missing or empty output
 * file is only logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using MelraNix.Models.AcquireImages.Input;
using MelraNix.Models.AcquireImages.Output;
using MelraNix.Models.AcquireImages.XML;
using MelraNix.Models.CollectImages.Input;
using MelraNix.Models.CollectImages.Output;
using MelraNix.Models.CollectImages.XML;
using MelraNix.Models.Common;
using MelraNix.Models.Common.Input;
using MelraNix.Models.Common.output;
using MelraNix.Models.OpenImages;
using MelraNix.Models.OpenImages.Input;
using NLog;

namespace MelraNix
{
    /// <summary>
    /// Holds no fields; all state lives in locals and the per-call ProgressContext, so separate
    /// calls share only the temp folders.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DEFDE42A-F4CC-46DA-BE63-A13911E5C99D")]
    public class XRayServer : IXRayServer
    {
        #region IXRayServer Members

        /// <summary>
        /// Mehtod call melranix.exe.
        /// Download images from retrieved list
        /// Serialized to AcquireImagesXrayResponse object 
        /// that we send to DentAdmin
        /// </summary>
        /// <param name="aRequest">Request</param>
        /// <returns>Downloaded Images</returns>
        public AcquireImagesXrayResponse AcquireImages(AcquireImagesXrayInput aRequest)
        {
            var response = new AcquireImagesXrayResponse();

            // BeginProcessing runs outside the try below, so a failure here, such as a null
            // Patient, reaches the caller instead of response.Error.
            using (var ctx = BeginProcessing(aRequest, ProgressContext.ExecutionContext.Melranix, aRequest.Patient.PatientId))
            {
                try
                {
                    // Only the four fields copied into SmallAcquireImagesXrayInput reach the tool.
                    // Disposing writer and stream before Start flushes the file, so the child
                    // reads the complete XML.
                    using (var stream = new FileStream(ctx.InputFileName, FileMode.Create))
                    using (var writer = new StreamWriter(stream, Encoding.UTF8))
                    {
                        var serializer = new XmlSerializer(typeof(SmallAcquireImagesXrayInput));
                        serializer.Serialize(writer, new SmallAcquireImagesXrayInput
                        {
                            Institution = aRequest.Institution,
                            Pacs = aRequest.Pacs,
                            Patient = aRequest.Patient,
                            Physician = aRequest.Physician
                        });
                    }

                    // Start must come before the Begin...ReadLine calls, which throw otherwise.
                    // Reading both redirected pipes asynchronously keeps the child from stalling
                    // on a full pipe. WaitForExit has no timeout, so this call lasts as long as
                    // the tool runs.
                    ctx.Process.Start();
                    ctx.Process.BeginOutputReadLine();
                    ctx.Process.BeginErrorReadLine();

                    ctx.Process.WaitForExit();

                    // Check out file
                    CheckOutputFile(ctx);

                    // XmlSerializer.Deserialize throws InvalidOperationException on malformed XML;
                    // the general catch below turns that into response.Error.
                    using (var file = new FileStream(ctx.OutputFileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new XmlSerializer(typeof(AcquireImagesXrayOutput));
                        var acquireResponse = (AcquireImagesXrayOutput)serializer.Deserialize(file);

                        if (acquireResponse == null)
                        {
                            throw new Exception("Something went wrong while deserializing response.");
                        }

                        // Null Studies or Series collections are skipped rather than treated as
                        // errors.
                        if (acquireResponse.Studies != null)
                        {
                            foreach (var study in acquireResponse.Studies)
                            {
                                if (study.Series != null)
                                {
                                    foreach (var serie in study.Series)
                                    {
                                        // A series takes this path only with a non-null Instance
                                        // list and a non-blank Modality. A series failing either
                                        // test goes to the firstInstance branch, so one that has
                                        // instances but a blank modality is fetched as a single 3D
                                        // image.
                                        if (serie?.Instance != null
                                            && !string.IsNullOrWhiteSpace(serie.Modality))
                                        {
                                            foreach (var instance in serie.Instance)
                                            {
                                                // An instance with a local file is read from disk;
                                                // the others are downloaded by WADO.
                                                MelraNixImageContainer img;
                                                // A failed ReadAllBytes is not caught per instance:
                                                // it ends all remaining studies, and its message is
                                                // appended to response.Error.
                                                if (!string.IsNullOrWhiteSpace(instance.File))
                                                {
                                                    instance.Data = File.ReadAllBytes(instance.File);
                                                    img = new MelraNixImageContainer
                                                    {
                                                        SeriesId = serie.Uid,
                                                        DentadminInstanceId = instance.Uid,
                                                        StudyId = study.Uid,
                                                        Data = instance.Data
                                                    };
                                                }
                                                else
                                                {
                                                    // GetImage does not throw on download failure; it
                                                    // returns a container with Error set and Data unset,
                                                    // and that container is copied as is.
                                                    img = GetImage(aRequest.WadoIpAddress, aRequest.WadoPort, study.Uid,
                                                        serie.Uid, instance.Uid);
                                                }
                                                // The array grows by one per image: length 2 becomes
                                                // 3, and the new container lands at index 2. Only
                                                // these six fields are copied, so the ContentType
                                                // and FileName from GetImage do not reach the
                                                // response.
                                                var images = response.Images;
                                                Array.Resize(ref images, response.Images.Length + 1);
                                                images[images.Length - 1] =
                                                    new MelraNixImageContainer
                                                    {
                                                        SeriesId = img.SeriesId,
                                                        DentadminInstanceId = img.DentadminInstanceId,
                                                        StudyId = img.StudyId,
                                                        Data = img.Data,
                                                        Date = img.Date,
                                                        Error = img.Error
                                                    };
                                                response.Images = images;
                                            }
                                        }
                                        else if (serie.firstInstance != null)
                                        {
                                            // A 3D series is represented by its first instance
                                            // only; the copy sets Is3D and carries no Date.
                                            var img = GetImage(aRequest.WadoIpAddress, aRequest.WadoPort, study.Uid,
                                                        serie.Uid,serie.firstInstance);
                                            var images = response.Images;
                                            Array.Resize(ref images, response.Images.Length + 1);
                                            images[images.Length - 1] =
                                                new MelraNixImageContainer
                                                {
                                                    SeriesId = img.SeriesId,
                                                    DentadminInstanceId = img.DentadminInstanceId,
                                                    StudyId = img.StudyId,
                                                    Data = img.Data,
                                                    Error = img.Error,
                                                    Is3D = true
                                                };
                                            response.Images = images;
                                        }
                                        else
                                        {
                                            // The general catch below takes this: images added so
                                            // far are kept, and the message is appended to
                                            // response.Error.
                                            throw new Exception("there should be always an instanceId");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (EmptyOutputFileException e)
                {
                    // Only logged, so the caller gets a response with no Error for a missing or
                    // empty output.
                    LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
                }
                catch (Exception e)
                {
                    response.Error += e.Message;
                    LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
                }

                return response;
            }
        }

        /// <summary>
        /// Reads the whole file to test emptiness, so output made only of whitespace passes here
        /// and fails later in Deserialize.
        /// </summary>
        private static void CheckOutputFile(ProgressContext ctx)
        {
            if (!File.Exists(ctx.OutputFileName) || File.ReadAllText(ctx.OutputFileName) == string.Empty)
            {
                throw new EmptyOutputFileException();
            }
        }

        /// <summary>
        /// Method to collect images using WADO.
        /// Download images from retrieved list
        /// Serialized to CollectImageImageResponse object 
        /// that we send to DentAdmin
        /// </summary>
        /// <param name="aRequest">Request</param>
        /// <returns></returns>
        public CollectImageImageResponse CollectImages(CollectImagesRequest aRequest)
        {
            // Unlike AcquireImages, the context is created inside the try, so an empty or null
            // Patient list, which makes First() throw, ends up in response.Error.
            var response = new CollectImageImageResponse();
            try
            {
                using (var ctx = BeginProcessing(aRequest, ProgressContext.ExecutionContext.Xrayutils, aRequest.Patient.First().Id))
                {
                    // Every WADO request and every container built below uses JPEG.
                    const string contentType = "image/jpeg";

                    // Only Pacs and Patient are sent to the tool; closing the writer before Start
                    // flushes the input file.
                    using (var stream = new FileStream(ctx.InputFileName, FileMode.Create))
                    using (var writer = new StreamWriter(stream, Encoding.UTF8))
                    {
                        var serializer = new XmlSerializer(typeof(SmallCollectImagesRequest));
                        serializer.Serialize(writer, new SmallCollectImagesRequest
                        {
                            Pacs = aRequest.Pacs,
                            Patient = aRequest.Patient
                        });
                    }

                    // Same run sequence as AcquireImages: start, read both pipes asynchronously,
                    // then wait without a timeout.
                    ctx.Process.Start();
                    ctx.Process.BeginOutputReadLine();
                    ctx.Process.BeginErrorReadLine();

                    ctx.Process.WaitForExit();

                    // Check out file
                    CheckOutputFile(ctx);

                    using (var file = new FileStream(ctx.OutputFileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new XmlSerializer(typeof(CollectImageListResponse));

                        // This inner try covers parsing and both loops. An exception from them,
                        // such as an empty Instances list making First() throw, stops the
                        // remaining studies and adds one error container instead.
                        try
                        {
                            var entity = (CollectImageListResponse)serializer.Deserialize(file);
                            if (entity.Study != null)
                            {
                                // Per series there are three cases. Instances null with
                                // FirstInstance set gives one 3D image; Instances set with
                                // FirstInstance blank gives one image of the last instance; a
                                // series with both or neither set is skipped with no entry.
                                foreach (var study in entity.Study.AsParallel())
                                {
                                    if (study.Series != null)
                                    {
                                        foreach (var serie in study.Series.AsParallel())
                                        {
                                            if (serie.Instances == null && !string.IsNullOrWhiteSpace(serie.FirstInstance))
                                            {
                                                using (var wc = new WebClient())
                                                {
                                                    var tempFileName = Path.Combine(Configuration.GetTempPath(), $"{serie.Id.Split('.').Last()}.{Guid.NewGuid():N}.jpg");
                                                    var item = new MelraNixImageContainer
                                                    {
                                                        DentadminInstanceId = serie.FirstInstance,
                                                        ContentType = contentType,
                                                        SeriesId = serie.Id,
                                                        StudyId = study.Id,
                                                        FileName = serie.FirstInstance + ".jpg",
                                                        Date = study.Date,
                                                        Is3D = true
                                                    };
                                                    try
                                                    {
                                                        wc.BaseAddress = $"http://{aRequest.WadoIpAddress}:{aRequest.WadoPort}";
                                                        wc.DownloadFile("wado?requestType=WADO&studyUID=" + study.Id + "&seriesUID=" + serie.Id +
                                                                        "&objectUID=" + serie.FirstInstance +
                                                                        "&contentType=" + contentType + "&imageQuality=100", tempFileName);

                                                        // DownloadFile writes to disk, so the bytes are read
                                                        // back from the temp file.
                                                        item.Data = File.ReadAllBytes(tempFileName);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed download leaves Data unset and records
                                                        // the message, so the series still yields an entry.
                                                        item.Error = ex.Message;
                                                        LogManager.GetCurrentClassLogger()
                                                            .ErrorException(ex.Message, ex);
                                                    }
                                                    finally
                                                    {
                                                        // The finally adds the item whether or not the
                                                        // download worked. The lock guards the
                                                        // read-resize-replace of response.Images, and the
                                                        // temp file is deleted after the append.
                                                        try
                                                        {
                                                            lock (response)
                                                            {
                                                                var images = response.Images;
                                                                Array.Resize(ref images, response.Images.Length + 1);
                                                                images[images.Length - 1] = item;
                                                                response.Images = images;
                                                            }
                                                            File.Delete(tempFileName);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Failures while appending or deleting are only
                                                            // logged, not reported in the response.
                                                            LogManager.GetCurrentClassLogger().ErrorException(ex.Message, ex);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (serie.Instances != null && string.IsNullOrWhiteSpace(serie.FirstInstance))
                                            {
                                                // First() throws on an empty list, and last falls
                                                // back to first only when the final element is null.
                                                // For [a, b, c], c is downloaded and a is kept as
                                                // XRayInstanceId; for [a], both are a.
                                                var instances = serie.Instances.ToList();
                                                var first = instances.First();
                                                var last = instances.LastOrDefault() ?? first;
                                                using (var wc = new WebClient())
                                                {
                                                    var tempFileName = Path.Combine(Configuration.GetTempPath(), $"{serie.Id.Split('.').Last()}.{Guid.NewGuid():N}.jpg");
                                                    // The last instance supplies DentadminInstanceId,
                                                    // the file name and the downloaded objectUID.
                                                    var item = new MelraNixImageContainer
                                                    {
                                                        DentadminInstanceId = last.Id,
                                                        XRayInstanceId = first.Id,
                                                        ContentType = contentType,
                                                        SeriesId = serie.Id,
                                                        StudyId = study.Id,
                                                        FileName = last.Id + ".jpg",
                                                        Date = study.Date
                                                    };
                                                    try
                                                    {
                                                        wc.BaseAddress = $"http://{aRequest.WadoIpAddress}:{aRequest.WadoPort}";
                                                        wc.DownloadFile("wado?requestType=WADO&studyUID=" + study.Id + "&seriesUID=" + serie.Id +
                                                                        "&objectUID=" + last.Id +
                                                                        "&contentType=" + contentType + "&imageQuality=100", tempFileName);

                                                        item.Data = File.ReadAllBytes(tempFileName);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        item.Error = ex.Message;
                                                        LogManager.GetCurrentClassLogger()
                                                            .ErrorException(ex.Message, ex);
                                                    }
                                                    finally
                                                    {
                                                        try
                                                        {
                                                            // Same locked append followed by temp-file cleanup
                                                            // as in the 3D branch.
                                                            lock (response)
                                                            {
                                                                var images = response.Images;
                                                                Array.Resize(ref images, response.Images.Length + 1);
                                                                images[images.Length - 1] = item;
                                                                response.Images = images;
                                                            }
                                                            File.Delete(tempFileName);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            LogManager.GetCurrentClassLogger().ErrorException(ex.Message, ex);
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Runs after the loops have stopped and adds one container carrying
                            // only ContentType and the message, with no study, series or instance
                            // ids.
                            var images = response.Images;
                            Array.Resize(ref images, response.Images.Length + 1);
                            images[images.Length - 1] = new MelraNixImageContainer
                            {
                                ContentType = contentType,
                                Error = e.Message
                            };
                            response.Images = images;
                        }
                    }
                    // Sorts by study, series, then instance id with the default string comparer,
                    // which puts null ids such as the error entry first. The final order therefore
                    // does not depend on the order in which items were appended.
                    response.Images = response.Images.OrderBy(x => x.StudyId).ThenBy(x => x.SeriesId)
                        .ThenBy(x => x.DentadminInstanceId).ToArray();
                }
            }
            catch (EmptyOutputFileException e)
            {
                // Only logged, so a missing or empty output gives a response without Error.
                LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
            }
            catch (Exception e)
            {
                // Plain assignment: this message replaces any Error text already set.
                response.Error = e.Message;
                LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
            }

            return response;
        }

        /// <summary>
        /// Method to open images using viewer
        /// Serialized to OpenImageImageResponse object 
        /// that we send to DentAdmin
        /// </summary>
        /// <param name="aRequest">Request</param>
        /// <returns></returns>
        public OpenImageImageResponse OpenImage(OpenImageRequest aRequest)
        {
            var response = new OpenImageImageResponse();
            try
            {
                // The patient id only picks the temp subfolder; a null PatientId makes
                // Path.Combine throw, which is reported through response.Error.
                using (var ctx = BeginProcessing(aRequest, ProgressContext.ExecutionContext.Xrayutils, aRequest.PatientId))
                {
                    using (var stream = new FileStream(ctx.InputFileName, FileMode.Create))
                    {
                        // Pacs is passed through unchanged, and null entries in Images are
                        // skipped.
                        OpenImagesXrayviewer openImagesXrayviewer = new OpenImagesXrayviewer
                        {
                            Pacs = aRequest.Pacs
                        };
                        foreach (var image in aRequest.Images)
                        {
                            if (image != null)
                                openImagesXrayviewer.Image.Add(new OpenImagesImage
                                {
                                    Instance = image.InstanceId,
                                    Series = image.SeriesId,
                                    Study = image.StudyId,
                                    File = image.File
                                });
                        }

                        // Compare is set only when some non-null image has an InstanceId and more
                        // than one image is non-null. [A(id 1), null, B(no id)] gives true, while
                        // a single image leaves Compare null and the element is omitted.
                        if (aRequest.Images.Any(aX => aX?.InstanceId != null))
                        {
                            if (aRequest.Images.Count(aX => aX != null) > 1)
                            {
                                openImagesXrayviewer.Compare = true;
                            }
                        }

                        // A serialization failure is recorded but does not stop the run; the tool
                        // is still started with whatever reached the file.
                        try
                        {
                            var serializer = new XmlSerializer(typeof(OpenImagesXrayviewer));
                            // Serializes straight to the FileStream, which the using closes before
                            // Start.
                            serializer.Serialize(stream, openImagesXrayviewer);
                        }
                        catch (Exception e)
                        {
                            response.Error = e.Message;
                            LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
                        }
                    }

                    ctx.Process.Start();
                    ctx.Process.BeginOutputReadLine();
                    ctx.Process.BeginErrorReadLine();

                    ctx.Process.WaitForExit();

                    // A missing or empty output ends the call here, and the catch below only logs
                    // it.
                    CheckOutputFile(ctx);

                    using (var file = new FileStream(ctx.OutputFileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new XmlSerializer(typeof(OpenImagesXrayviewer));
                        var imagesXrayviewer = (OpenImagesXrayviewer)serializer.Deserialize(file);

                        if (imagesXrayviewer == null)
                        {
                            throw new Exception("Something went wrong while deserializing response.");
                        }
                        // Replaces any Error set above with the tool's own error text, which may
                        // be null.
                        response.Error = imagesXrayviewer.Error;
                        // Each returned image is copied into a new OpenImage, growing the array by
                        // one. An output with no image elements leaves the list empty from the
                        // constructor, so nothing is added.
                        foreach (var image in imagesXrayviewer.Image)
                        {
                            var images = response.Images;
                            Array.Resize(ref images, response.Images.Length + 1);
                            images[images.Length - 1] = new OpenImage
                            {
                                SeriesId = image.Series,
                                InstanceId = image.Instance,
                                StudyId = image.Study,
                                File = image.File
                            };
                            response.Images = images;
                        }
                    }
                }
            }
            catch (EmptyOutputFileException e)
            {
                LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
            }
            catch (Exception e)
            {
                // Assignment, so this replaces the tool's error text or any serialization error.
                response.Error = e.Message;
                LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
            }

            return response;
        }

        /// <summary>
        /// Gets the image via wado
        /// </summary>
        /// <param name="aWadoIpAdress">The wado ip adress.</param>
        /// <param name="aWadoPort">The wado port.</param>
        /// <param name="aStudyUid">The study uid.</param>
        /// <param name="aSerieUid">The serie uid.</param>
        /// <param name="aInstanceId">The instance uid.</param>
        /// <returns>An image container holding the image data or the error</returns>
        private MelraNixImageContainer GetImage(string aWadoIpAdress, int aWadoPort,
                                        string aStudyUid, string aSerieUid, string aInstanceId)
        {
            // The container gets its ids, JPEG type and an instance-based FileName before the
            // download, so on failure the caller still receives the ids along with Error.
            using (var wc = new WebClient())
            {
                const string contentType = "image/jpeg";
                // Same temp naming as CollectImages: last UID segment plus a GUID.
                var tempFileName = Path.Combine(Configuration.GetTempPath(), $"{aSerieUid.Split('.').Last()}.{Guid.NewGuid():N}.jpg");
                var response = new MelraNixImageContainer
                {
                    DentadminInstanceId = aInstanceId,
                    ContentType = contentType,
                    SeriesId = aSerieUid,
                    FileName = aInstanceId + ".jpg",
                    StudyId = aStudyUid
                };
                try
                {
                    wc.BaseAddress = $"http://{aWadoIpAdress}:{aWadoPort}";
                    wc.DownloadFile("wado?requestType=WADO&studyUID=" + aStudyUid + "&seriesUID=" + aSerieUid +
                                    "&objectUID=" + aInstanceId + "&contentType=" + contentType + "&imageQuality=100", tempFileName);
                    
                    // Read back from disk because DownloadFile writes to the path, then removed.
                    response.Data = File.ReadAllBytes(tempFileName);
                    File.Delete(tempFileName);
                }
                catch (Exception ex)
                {
                    // Errors do not propagate: the caller receives a container with Data unset and
                    // the message in Error.
                    response.Error = ex.Message;
                    LogManager.GetCurrentClassLogger().ErrorException(ex.Message, ex);
                }
                return response;
            }
        }
        #endregion

        /// <summary>
        /// Thin factory: the caller owns the returned context and must dispose it, which each
        /// operation does with using.
        /// </summary>
        private ProgressContext BeginProcessing(MelraNixRequest aRequest, ProgressContext.ExecutionContext aExecutionContext,
            string aPatientId)
        {
            return new ProgressContext(aRequest, aExecutionContext, aPatientId);
        }
    }
}
