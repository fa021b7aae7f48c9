using System;
using System.Runtime.InteropServices;

namespace MelraNix.Models.Common.Input
{
    /// <summary>
    /// Dual COM interface for MelraNixPatient; members must match the class property names.
    /// </summary>
    [ComVisible(true)]
    [Guid("04B760C3-C467-4668-9898-DFED63546615")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMelraNixPatient
    {
        string  PatientId { get; set; }
        string  FirstName { get; set; }
        string  LastName  { get; set; }
        DateTime  BirthDate  { get; set; }
        string  Gender { get; set; }
        
    }
}
