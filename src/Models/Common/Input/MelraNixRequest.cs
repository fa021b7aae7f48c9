using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.Input
{
    /// <summary>
    /// Base of every request: where the helper tools live and where the WADO server answers.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F6C2B0E-8D41-4A57-9E2C-6B1D7A4E5C90")]
    public class MelraNixRequest
    {
        /// <summary>
        /// Full path of melranix.exe; the Xrayutils tools are found relative to its folder.
        /// </summary>
        public string MelraNixFullName { get; set; }
        public string WadoIpAddress { get; set; }
        public int WadoPort { get; set; }
    }
}
