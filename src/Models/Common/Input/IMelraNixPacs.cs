/*
 * COM dual interface for the PACS connection settings a request carries: host address, port and an
 * AE title.
 */
using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.Input
{
    [ComVisible(true)]
    [Guid("9A4E7C21-5B38-4F6D-8E12-C7D0B3A96F45")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMelraNixPacs
    {
        string Address { get; set; }
        int Port { get; set; }
        MelraNixTitle AeTitle { get; set; }
    }
}
