using System;
using SoltaRen.Models;
using Newtonsoft.Json;
using SQLite;


namespace SoltaRen.Database.Models
{
	/// <summary>
	/// Core type row for core inspections under a parent record.
	/// </summary>
	public class DBCoreInspectionCoreType : DBObjectChild, IDBLoadable<CoreInspectionCoreType>
	{
        public DateTime CreateDate { get; set; }

		public string CoreCode { get; set; }

        public string CoreName { get; set; }

        /// <summary>
        /// Deleted reads as true only when the stored value is 1.
        /// </summary>
        public CoreInspectionCoreType CreateEntity()
		{
			return new CoreInspectionCoreType
			{
				PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
				CreateDate = this.CreateDate,
				ParentPrimaryKey = this.ParentPrimaryKey, 
				CoreCode = this.CoreCode,
				CoreName = this.CoreName
			};
		}

		public override string ToString()
		{
			return string.Format("[CommonInspectionItem: Id={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", Id, Deleted, CreateDate, CoreCode, CoreName);
		}
	}
}
