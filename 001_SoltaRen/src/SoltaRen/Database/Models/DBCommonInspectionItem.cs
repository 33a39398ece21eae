/*
 * Stores one inspection check item as a child row and rebuilds a CommonInspectionItem from it. The
 * item carries the core, check group and check item codes and names, along with the item's state
 * and free-text content.
 */
using System;
using SoltaRen.Models;
using Newtonsoft.Json;
using SQLite;

namespace SoltaRen.Database.Models
{
    public class DBCommonInspectionItem : DBObjectChild, IDBLoadable<CommonInspectionItem>
	{
        public DateTime CreateDate { get; set; }

        public string CoreCode { get; set; }

        public string CoreName { get; set; }

        public string CheckGroupCode { get; set; }

        public string CheckGroupName { get; set; }

        public string CheckItemCode { get; set; }

        public string CheckItemName { get; set; }

		public int State { get; set; }

        public string OtherContent { get; set; }

		public bool IsCheckBox { get; set; }

		/// <summary>
		/// Id maps to PrimaryKey, and Deleted becomes true only when the stored number equals 1.
		/// </summary>
		public CommonInspectionItem CreateEntity()
		{
			// A negative stored State is clamped to 0 before it reaches the entity: for example -1
			// becomes 0, while 2 stays 2. The unqualified State on the right reads the same
			// property as this.State.
			return new CommonInspectionItem
            {
				PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
                CreateDate = this.CreateDate,
                ParentPrimaryKey = this.ParentPrimaryKey,
                CoreCode = this.CoreCode,
                CoreName = this.CoreName,
				CheckGroupCode = this.CheckGroupCode,
                CheckGroupName = this.CheckGroupName,
                CheckItemCode = this.CheckItemCode,
                CheckItemName = this.CheckItemName,
				State = this.State < 0 ? 0 : State,
				OtherContent = this.OtherContent
			};
		}

		public override string ToString()
		{
            return string.Format("[CommonInspectionItem: Id={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}, CheckGroupCode={5}, CheckGroupName={6}, CheckItemCode={7}, CheckItemName={8}, State={9}, OtherContent={10}]", Id, Deleted, CreateDate, CoreCode, CoreName, CheckGroupCode, CheckGroupName, CheckItemCode, CheckItemName, State, OtherContent);
		}
	}
}
