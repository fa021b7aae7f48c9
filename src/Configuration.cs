/*
 * Builds the app's folder under the user temp path, creating it if missing, and returns it.
 */
using System.IO;

namespace MelraNix
{
    internal class Configuration
    {
        public static string GetTempPath()
        {
            var tempDirectory = Path.Combine(Path.GetTempPath(), "DentAdmin", "VALVIVEX X-Ray");
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }
    }
}
