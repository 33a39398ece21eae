/*
 * Stores a common inspection core type as a child row and rebuilds a CommonInspectionCoreType from
 * it, mapping the row's Id to PrimaryKey and keeping the ParentPrimaryKey link.
 */
using System;
using SoltaRen.Models;
using Newtonsoft.Json;
using SQLite;

namespace SoltaRen.Database.Models
{
    public class DBCommonInspectionCoreType : DBObjectChild, IDBLoadable<CommonInspectionCoreType>
	{
        public DateTime CreateDate { get; set; }

        public string CoreCode { get; set; }

        public string CoreName { get; set; }

		/// <summary>
		/// Deleted is compared with 1, so only a stored 1 reads as true; 0 or any other number
		/// reads as not deleted.
		/// </summary>
		public CommonInspectionCoreType CreateEntity()
		{
			return new CommonInspectionCoreType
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
			return string.Format("[CommonInspectionItem: Id={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", Id, Deleted, CreateDate, CoreCode, CoreName);
		}
	}
}
