using System;
using SoltaRen.Database.Models;

namespace SoltaRen.Models
{
    /// <summary>
    /// A unit of the installation report's unit list, kept as a child row of the report.
    /// </summary>
    public class UnitCodes : IDBSavable
    {
        public long PrimaryKey { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreateDate { get; set; }
        public long ParentPrimaryKey { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }

        public DBObject ToDBObject()
        {
            return new DBUnitCodes
            {
                Id = PrimaryKey,
                Deleted = Deleted ? 1 : 0,
                CreateDate = CreateDate,
                ParentPrimaryKey = ParentPrimaryKey,
                UnitCode = UnitCode,
                UnitName = UnitName,
            };
        }
    }
}
