/*
 * Holds one inspection item master record as a MasterDBObject row and turns it into a
 * MasterInspectionItem through CreateEntity, copying every declared column under the same name and
 * the row's Id into Primarykey.
 */
using System;
using GarteLix.Data;

namespace SoltaRen.Database.Models
{
    public class DBMasterInspectionItem : MasterDBObject, IDBLoadable<MasterInspectionItem>
    {
        public string SeriesCategory { get; set; }
        public string InspectionClassificationCode { get; set; }
        public string InspectionClassificationName { get; set; }
        public string InspectionItemCode { get; set; }
        public string InspectionItemName { get; set; }
        /// <summary>
        /// The Is-prefixed flags are strings, not bools, and they are handed to the entity exactly
        /// as stored, with no conversion.
        /// </summary>
        public string IsPatrolled { get; set; }
        public string IsContracted { get; set; }
        public string IsNewMachineryDelivery { get; set; }
        public string IsRegularMaintenance { get; set; }
        public string IsDailyMaintenance { get; set; }
        public string Memo { get; set; }
        public string MajorClassCode { get; set; }
        public string MinorClassCode { get; set; }
        /// <summary>
        /// Sort is an int copied unchanged, and this class applies no ordering itself.
        /// </summary>
        public int Sort { get; set; }
        public string InspectionType { get; set; }
        /// <summary>
        /// DeleteFlg is an int copied raw. The report and child rows in this namespace work
        /// differently: they turn their Deleted into a bool by comparing it with 1.
        /// </summary>
        public int DeleteFlg { get; set; }

        /// <summary>
        /// Passes 1 to the MasterDBObject base constructor, and DBMasterModel passes the same
        /// value.
        /// </summary>
        public DBMasterInspectionItem() : base(1) { }

        public MasterInspectionItem CreateEntity()
        {
            // Id goes into Primarykey, which is spelled with a lower-case k on
            // MasterInspectionItem.
            return new MasterInspectionItem
            {
                Primarykey = this.Id,
                SeriesCategory = this.SeriesCategory,
                InspectionClassificationCode = this.InspectionClassificationCode,
                InspectionClassificationName = this.InspectionClassificationName,
                InspectionItemCode = this.InspectionItemCode,
                InspectionItemName = this.InspectionItemName,
                IsPatrolled = this.IsPatrolled,
                IsContracted = this.IsContracted,
                IsNewMachineryDelivery = this.IsNewMachineryDelivery,
                IsRegularMaintenance = this.IsRegularMaintenance,
                IsDailyMaintenance = this.IsDailyMaintenance,
                Memo = this.Memo,
                MajorClassCode = this.MajorClassCode,
                MinorClassCode = this.MinorClassCode,
                Sort = this.Sort,
                InspectionType = this.InspectionType,
                DeleteFlg = this.DeleteFlg
            };
        }
    }
}
