/*
 * Represents one core-type entry tied to a parent record by ParentPrimaryKey, with a soft-delete
 * flag and a creation date. ToDBObject maps it onto a database record for saving, Clone gives a
 * shallow copy, and ToString formats the fields for inspection.
 */
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;
using Prism.Mvvm;
using System;

namespace SoltaRen.Models
{
    public class DisassemblyInspectionCoreType : BindableBase, IDBSavable, ICloneable<DisassemblyInspectionCoreType>
    {
        public long PrimaryKey { get; set; }


        public bool Deleted { get; set; }


        public DateTime CreateDate
        {
            get;
            set;
        }

        public long ParentPrimaryKey { get; set; }

        public string CoreCode { get; set; }

        public string CoreName { get; set; }

        public DBObject ToDBObject()
        {
            // Id takes PrimaryKey, and Deleted is stored as an integer: 1 when true, 0 when false.
            return new DBDisassemblyInspectionCoreType()
            {
                Id = PrimaryKey,
                Deleted = Deleted ? 1 : 0,
                CreateDate = CreateDate,
                ParentPrimaryKey = ParentPrimaryKey,
                CoreCode = CoreCode,
                CoreName = CoreName
            };
        }

        public DisassemblyInspectionCoreType Clone()
        {
            // A shallow copy suffices because every property is a value type or an immutable
            // string, so the copy is fully independent.
            return (DisassemblyInspectionCoreType)this.MemberwiseClone();
        }

        #region ToString実装

        public override string ToString()
        {
            return string.Format("[DisassemblyInspectionCoreType: PrimaryKey={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", PrimaryKey, Deleted, CreateDate, CoreCode, CoreName);
        }

        #endregion
    }
}
