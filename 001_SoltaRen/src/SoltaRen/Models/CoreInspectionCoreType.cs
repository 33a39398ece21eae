/*
 * Holds a core code and name linked to a parent record by key, plus a soft-delete flag and
 * creation date. ToDBObject maps it to a database row object, and Clone yields an independent
 * copy.
 */
using System;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;
using Prism.Mvvm;

namespace SoltaRen.Models
{
    public class CoreInspectionCoreType : BindableBase, IDBSavable, ICloneable<CoreInspectionCoreType>
    {
        public long PrimaryKey { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreateDate { get; set; }

        public long ParentPrimaryKey { get; set; }
        public string CoreCode { get; set; }
        public string CoreName { get; set; }

        public DBObject ToDBObject()
        {

            // PrimaryKey becomes the row Id, and Deleted is stored as 1 for true, 0 for false.
            return new DBCoreInspectionCoreType
            {
                Id = this.PrimaryKey,
                Deleted = this.Deleted ? 1 : 0,
                CreateDate = this.CreateDate,
                ParentPrimaryKey = this.ParentPrimaryKey,
                CoreCode = this.CoreCode,
                CoreName = this.CoreName,
            };
        }

        public CoreInspectionCoreType Clone()
        {
            // The shallow copy shares nothing mutable because every field is a value type or a
            // string.
            return (CoreInspectionCoreType)this.MemberwiseClone();
        }

        public override string ToString()
        {
            return string.Format("[CoreInspectionCoreType: PrimaryKey={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", PrimaryKey, Deleted, CreateDate, CoreCode, CoreName);
        }

    }
}
