using System;
using SoltaRen.Models;
using SQLite;

namespace SoltaRen.Database.Models
{
	/// <summary>
	/// Core type row for disassembly inspections under a parent record.
	/// </summary>
	public class DBDisassemblyInspectionCoreType : DBObjectChild, IDBLoadable<DisassemblyInspectionCoreType>
	{
        public DateTime CreateDate { get; set; }

        public string CoreCode { get; set; }

        public string CoreName { get; set; }

        /// <summary>
        /// Deleted reads as true only when the stored value is 1; the parent key and codes are
        /// copied as stored.
        /// </summary>
        public DisassemblyInspectionCoreType CreateEntity()
		{
			return new DisassemblyInspectionCoreType
			{
                PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
				CreateDate = this.CreateDate,
				ParentPrimaryKey = this.ParentPrimaryKey, 
				CoreCode = this.CoreCode,
				CoreName = this.CoreName,
			};
		}

		public override string ToString()
		{
			return string.Format("[DisassemblyInspectionCoreType: Id={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", Id, Deleted, CreateDate, CoreCode, CoreName);
		}
	}
}
