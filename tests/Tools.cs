using System;
using System.Diagnostics;
using System.IO;
using MelraNix;
using MelraNix.Models.AcquireImages.Input;
using MelraNix.Models.AcquireImages.Output;
using MelraNix.Models.Common.Input;

namespace MelraNix.Tests
{
    /// <summary>
    /// What the tests share: requests aimed at the stand-ins and at Orthanc on this machine
    /// (stubs/start-orthanc.sh), and a test-only tool that answers with a prepared output.
    /// </summary>
    internal static class Tools
    {
        public static readonly string MelraNixFullName = Path.Combine(FindRoot(), "stubs", "melranix", "melranix.exe");

        public static T Fill<T>(T aRequest, string aMelraNixFullName = null) where T : MelraNixRequest
        {
            aRequest.MelraNixFullName = aMelraNixFullName ?? MelraNixFullName;
            aRequest.WadoIpAddress = "127.0.0.1";
            aRequest.WadoPort = 8080;
            return aRequest;
        }

        public static MelraNixPacs Pacs() => new MelraNixPacs { Address = "127.0.0.1", Port = 11112 };

        public static string NewPatientId() => "T" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public static AcquireImagesXrayResponse Acquire(string aPatientId) =>
            new XRayServer().AcquireImages(Fill(new AcquireImagesXrayInput
            {
                Pacs = Pacs(),
                Patient = new MelraNixPatient { PatientId = aPatientId, FirstName = "Ada", LastName = "Lovelace" }
            }));

        /// <summary>
        /// Puts a tool at both places a job runs one (melranix.exe and the bundled java.exe) in a new
        /// folder: it keeps its input as input.xml there and answers with aOutput, or with no output
        /// file when aOutput is null. Returns the MelraNixFullName that points at it.
        /// </summary>
        public static string Prepared(string aOutput, out string aInputFileName)
        {
            var folder = Path.Combine(Path.GetTempPath(), "melranix-tests", Guid.NewGuid().ToString("N"));
            var java = Path.Combine(folder, "commons", "java-jre8", "bin");
            Directory.CreateDirectory(java);
            aInputFileName = Path.Combine(folder, "input.xml");
            if (aOutput != null)
            {
                File.WriteAllText(Path.Combine(folder, "output.xml"), aOutput);
            }
            var script = "#!/bin/sh\nwhile [ $# -gt 0 ]; do\n  case \"$1\" in\n" +
                         $"    --inputFile) cp \"$2\" '{aInputFileName}';;\n" +
                         $"    --outputFile) [ -f '{folder}/output.xml' ] && cp '{folder}/output.xml' \"$2\";;\n" +
                         "  esac\n  shift\ndone\nexit 0\n";
            foreach (var tool in new[] { Path.Combine(folder, "melranix.exe"), Path.Combine(java, "java.exe") })
            {
                File.WriteAllText(tool, script);
                Process.Start("chmod", $"+x \"{tool}\"").WaitForExit();
            }
            return Path.Combine(folder, "melranix.exe");
        }

        private static string FindRoot()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return folder;
        }
    }
}
