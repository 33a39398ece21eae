/*
 * One row of the inspection-item master, as a MasterObject with its own Primarykey. It holds the
 * item's classification and item codes and names within a series, the Is* flags, class codes, a
 * sort position and a delete flag.
 */
namespace GarteLix.Data
{
    /// <summary>
    /// 点検項目マスタ情報
    /// </summary>
    public class MasterInspectionItem : MasterObject
    {
        public string SeriesCategory { get; set; }
        public string InspectionClassificationCode { get; set; }
        public string InspectionClassificationName { get; set; }
        public string InspectionItemCode { get; set; }
        public string InspectionItemName { get; set; }
        /// <summary>
        /// The Is* flags are strings, not bools, so checks on them compare text.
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
        /// Sort is an int, so ordering by it is numeric, unlike the string codes.
        /// </summary>
        public int Sort { get; set; }
        public string InspectionType { get; set; }
        public int DeleteFlg { get; set; }
    }
}
