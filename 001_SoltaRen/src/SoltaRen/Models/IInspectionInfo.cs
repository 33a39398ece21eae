/*
 * A read-only view of the last self-inspection date and the Practitioner and PractitionerName
 * strings.
 */
using System;

namespace SoltaRen.Models
{
    public interface IInspectionInfo
    {
        DateTime LastSelfInspectionDate { get; }
        string Practitioner { get; }
        string PractitionerName { get; }
    }
}
