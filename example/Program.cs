/*
 * Checks the argument shape, builds the request for the named job, fills the fields all requests
 * share, calls the matching XRayServer method and prints Error plus one line per image. The shared
 * fields and the PACS address come from appSettings. Exit code 0 only means the job ran and its
 * output was printed, even when Error is set; 2 means bad arguments or an unknown job name.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using MelraNix;
using MelraNix.Models.AcquireImages.Input;
using MelraNix.Models.CollectImages.Input;
using MelraNix.Models.Common.Input;
using MelraNix.Models.Common.output;
using MelraNix.Models.OpenImages;

namespace Example
{
    /// <summary>
    /// Plays the part of DentAdmin, the program that loads the COM server: creates XRayServer, fills
    /// a job's request from the arguments and App.config, calls the job and prints what comes back.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Every job needs a patient id after its name. Acquire needs exactly a patient id,
            // first name and last name, so "acquire P1 Ada" (3 arguments) is rejected here, while
            // collect and open accept any count from 2 up.
            if (args.Length < 2 || (args[0] == "acquire" && args.Length != 4))
            {
                Console.Error.WriteLine("usage: Example acquire <patientId> <firstName> <lastName>\n" +
                                        "       Example collect <patientId>...\n" +
                                        "       Example open <patientId> <study:series:instance | file>...");
                return 2;
            }

            var settings = ConfigurationManager.AppSettings;
            // Shared by all three jobs. int.Parse throws when WadoPort is missing or not a number,
            // and Path.GetFullPath throws when MelraNixFullName is missing. A relative
            // MelraNixFullName is resolved against the current directory.
            T Fill<T>(T request) where T : MelraNixRequest
            {
                request.MelraNixFullName = Path.GetFullPath(settings["MelraNixFullName"]);
                request.WadoIpAddress = settings["WadoIpAddress"];
                request.WadoPort = int.Parse(settings["WadoPort"]);
                return request;
            }
            // Every request built below gets this same PACS object. PacsPort must parse as an int,
            // or Main throws before any job runs.
            var pacs = new MelraNixPacs { Address = settings["PacsAddress"], Port = int.Parse(settings["PacsPort"]) };
            var server = new XRayServer();

            switch (args[0])
            {
                case "acquire":
                    var acquired = server.AcquireImages(Fill(new AcquireImagesXrayInput
                    {
                        Pacs = pacs,
                        Patient = new MelraNixPatient { PatientId = args[1], FirstName = args[2], LastName = args[3] }
                    }));
                    Print(acquired.Error, acquired.Images);
                    return 0;
                case "collect":
                    var collected = server.CollectImages(Fill(new CollectImagesRequest
                    {
                        Pacs = pacs,
                        Patient = args.Skip(1).Select(id => new CollectImagesPatient { Id = id }).ToArray()
                    }));
                    Print(collected.Error, collected.Images);
                    return 0;
                case "open":
                    var opened = server.OpenImage(Fill(new OpenImageRequest
                    {
                        Pacs = pacs,
                        PatientId = args[1],
                        Images = args.Skip(2).Select(image => image.Split(':')).Select(ids => ids.Length == 3
                            ? new OpenImage { StudyId = ids[0], SeriesId = ids[1], InstanceId = ids[2] }
                            : new OpenImage { File = Path.GetFullPath(string.Join(":", ids)) }).ToArray()
                    }));
                    // OpenImage returns its own image type with File instead of image data, so it
                    // is printed here rather than through Print.
                    Console.WriteLine($"Error: {opened.Error}");
                    foreach (var image in opened.Images)
                    {
                        Console.WriteLine($"{image.StudyId}:{image.SeriesId}:{image.InstanceId} file={image.File}");
                    }
                    return 0;
                default:
                    Console.Error.WriteLine($"unknown job {args[0]}");
                    return 2;
            }
        }

        /// <summary>
        /// Data can be null, for example when a download failed, and the byte count then prints 0.
        /// </summary>
        private static void Print(string aError, MelraNixImageContainer[] aImages)
        {
            Console.WriteLine($"Error: {aError}");
            foreach (var image in aImages)
            {
                Console.WriteLine($"{image.StudyId}:{image.SeriesId}:{image.DentadminInstanceId} " +
                                  $"Is3D={image.Is3D} bytes={image.Data?.Length ?? 0} error={image.Error}");
            }
        }
    }
}
