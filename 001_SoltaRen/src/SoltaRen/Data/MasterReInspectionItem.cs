/*
 * Holds one row of the per-core-part-number inspection-item master and converts it to its database
 * form. ToDBObject copies every property into a new DBMasterReInspectionItem, with Primarykey
 * becoming Id, and that class's CreateEntity copies them back, so the two property lists have to
 * change together. The Version string constant is not written to the row; the row's MasterVersion
 * number comes from the DBMasterReInspectionItem constructor.
 */
using SoltaRen.Database.Models;

namespace SoltaRen.Data
{
    /// <summary>
    /// 型式別市場不具合予防点検項目マスタ情報
    /// </summary>
    public class MasterReInspectionItem : GarteLix.Data.MasterObject, IDBSavable
    {
        /// <summary>
        /// マスタ情報クラスのバージョン
        /// </summary>
        public const string Version = "1.0.0";

        /// <summary>
        /// コア品番
        /// </summary>
        public string CoreCode { get; set; }

        /// <summary>
        /// コア品番名
        /// </summary>
        public string CoreName { get; set; }

        /// <summary>
        /// 工場管理No有無
        /// </summary>
        public string FactoryManagementNoFlg { get; set; }

        /// <summary>
        /// チェック項目グループコード
        /// </summary>
        public string CheckGroupCode { get; set; }

        /// <summary>
        /// チェック項目グループ名
        /// </summary>
        public string CheckGroupName { get; set; }

        /// <summary>
        /// チェック項目コード
        /// </summary>
        public string CheckItemCode { get; set; }

        /// <summary>
        /// チェック項目名
        /// </summary>
        public string CheckItemName { get; set; }

        /// <summary>
        /// 削除フラグ
        /// </summary>
        public int DeleteFlg { get; set; }
                
        /// <summary>
        /// Returns the row typed as the base DBObject, so a caller needing DBMasterReInspectionItem
        /// members must cast. The new object's constructor has already set MasterVersion to 1
        /// before these property assignments run, and the inherited Deleted column stays at 0
        /// because only DeleteFlg is copied.
        /// </summary>
        public DBObject ToDBObject()
        {
            return new DBMasterReInspectionItem()
            {
                Id = this.Primarykey,
                CoreCode = CoreCode,
                CoreName = CoreName,
                FactoryManagementNoFlg = FactoryManagementNoFlg,
                CheckGroupCode = CheckGroupCode,
                CheckGroupName = CheckGroupName,
                CheckItemCode = CheckItemCode,
                CheckItemName = CheckItemName,
                DeleteFlg = DeleteFlg,
            };
        }

        /// <summary>
        /// Placeholders {0} to {8} pick the nine arguments by position. A new field needs both a
        /// placeholder and an argument, because an index past the end of the argument list makes
        /// string.Format throw FormatException.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[MasterReInspectionItem: PrimaryKey={0}, CoreCode={1}, CoreName={2}, FactoryManagementNoFlg={3}, CheckGroupCode={4}, CheckGroupName={5}, CheckItemCode={6}, CheckItemName={7}, Deleteflg={8}]",Primarykey, CoreCode, CoreName, FactoryManagementNoFlg, CheckGroupCode, CheckGroupName, CheckItemCode, CheckItemName, DeleteFlg);
        }
    }
}
