/*
 * Common record fields: creation and update timestamps plus Deleted and Temporary flags, all of
 * them settable.
 */
using System;

namespace SoltaRen.Models
{
    public interface IBasicInfo
    {
        DateTime CreateDate { get; set; }
        DateTime UpdateDate { get; set; }
        bool Deleted {get; set;}
        bool Temporary {get; set; }
    }
}
