/*
 * Prepares one run of an external helper. It picks a fresh GUID, makes sure a per-patient folder
 * exists under the shared temp folder, and derives unique input and output XML paths from them.
 * The ExecutionContext decides whether the run launches the configured executable directly or the
 * bundled java.exe with the xrayutils jar; both receive the two paths as --inputFile and
 * --outputFile. The caller writes the input file, starts Process, begins the asynchronous reads,
 * waits, then reads the output. Child stdout lines are logged as info and stderr lines as errors,
 * and disposal is left to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelraNix.Models.Common.Input;
using NLog;

namespace MelraNix.Models.Common
{
    public class ProgressContext : IDisposable
    {
        public enum ExecutionContext
        {
            Melranix,
            Xrayutils
        }

        public ProgressContext(MelraNixRequest aRequest, ExecutionContext aExecutionContext,
            string aPatientId)
        {
            // A new GUID per context keeps concurrent calls for the same patient apart: patient P1
            // gets <temp folder>\P1\InputFile.<guid>.xml and a matching OutputFile.<guid>.xml.
            var invocation = Guid.NewGuid();

            Directory.CreateDirectory(Path.Combine(Configuration.GetTempPath(), aPatientId));
            this.InputFileName = Path.Combine(Configuration.GetTempPath(), aPatientId, $"InputFile.{invocation}.xml");
            this.OutputFileName = Path.Combine(Configuration.GetTempPath(), aPatientId, $"OutputFile.{invocation}.xml");
            string arguments = null;
            string path = null;

            switch (aExecutionContext)
            {
                case ExecutionContext.Melranix:
                    arguments = $" --inputFile \"{this.InputFileName}\" --outputFile \"{this.OutputFileName}\"";
                    path = aRequest.MelraNixFullName;
                    break;
                case ExecutionContext.Xrayutils:
                    // Xrayutils runs a bundled jar with the bundled Java runtime, both found
                    // relative to the folder of MelraNixFullName.
                    arguments = $" -jar \"{Path.GetDirectoryName(aRequest.MelraNixFullName)}" +
                                "\\commons\\xrayutils\\xrayutils.jar\"" +
                                $" --inputFile \"{this.InputFileName}\" --outputFile \"{this.OutputFileName}\"";
                    // Example: with MelraNixFullName C:\App\tool.exe the runtime is
                    // C:\App\commons\java-jre8\bin\java.exe.
                    path = Path.GetDirectoryName(aRequest.MelraNixFullName) +
                           "\\commons\\java-jre8\\bin\\java.exe";
                    break;
                default:
                    // Reached only for values outside the two enum members, such as an int cast to
                    // ExecutionContext.
                    throw new ArgumentOutOfRangeException(nameof(aExecutionContext), aExecutionContext, null);
            }
            // Both pipes are redirected so the handlers below receive each line; with a null path
            // the FileName is empty, and Process.Start then throws InvalidOperationException.
            this.Process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    FileName = path ?? string.Empty,
                    UseShellExecute = false,
                    Arguments = arguments ?? string.Empty,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };

            this.Process.ErrorDataReceived += process_ErrorDataReceived;
            this.Process.OutputDataReceived += process_OutputDataReceived;
        }

        public string InputFileName { get; }
        public string OutputFileName { get; }
        public Process Process { get; set; }

        /// <summary>
        /// Releases the process handle and removes the temp input and output files; the child is
        /// not killed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Process?.Dispose();
                Process = null;
                // File.Delete does not throw for a missing file. If the first delete throws, the
                // second is skipped, and the exception is only logged.
                File.Delete(InputFileName);
                File.Delete(OutputFileName);
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().ErrorException(e.Message, e);
            }
        }
        private static void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Info(e.Data);
        }

        private static void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Error(e.Data);
        }
    }
}
