/*
 * COM dual interface holding a physician's first and last name, reachable both early-bound and
 * through IDispatch.
 */
using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.Input
{
    [ComVisible(true)]
    [Guid("C2D85F13-7A96-4E0B-B4C1-58E2F9A07D36")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMelraNixPhysician
    {
        string FirstName { get; set; }
        string LastName { get; set; }
    }
}
