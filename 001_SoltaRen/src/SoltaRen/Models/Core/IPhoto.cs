/*
 * Describes a photo by its file and thumbnail paths, its creation date, a Deleted flag and a long
 * ParentPrimaryKey.
 */
using System;

namespace SoltaRen.Models.Core
{
    public interface IPhoto
    {
        bool Deleted { get; set; }
        DateTime CreateDate { get; set; }
        long ParentPrimaryKey { get; set; }
        string Path { get; set; }
        string ThumbnailPath { get; set; }
    }
}
