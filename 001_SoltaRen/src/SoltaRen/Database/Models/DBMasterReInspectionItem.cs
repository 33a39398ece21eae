/*
 * Database row for the inspection-item master, with the same properties as MasterReInspectionItem.
 * CreateEntity turns a loaded row back into the domain object, with Id becoming Primarykey;
 * MasterReInspectionItem.ToDBObject does the reverse.
 */
using SoltaRen.Data;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 型式別市場不具合予防点検項目マスタDB情報
    /// </summary>
    public class DBMasterReInspectionItem : MasterDBObject, IDBLoadable<MasterReInspectionItem>
    {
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
        /// Passing 1 to MasterDBObject stamps MasterVersion 1 on every row made here, including
        /// rows built by MasterReInspectionItem.ToDBObject. The constructor takes no parameters, so
        /// SQLite-net can create instances of it when it reads rows.
        /// </summary>
        public DBMasterReInspectionItem() : base(1)
        {
        }

        /// <summary>
        /// Neither the MasterVersion number nor the inherited Deleted column reaches the entity;
        /// deletion is carried only through DeleteFlg.
        /// </summary>
        public MasterReInspectionItem CreateEntity()
        {
            return new MasterReInspectionItem
            {
                Primarykey = this.Id,
                CoreCode = this.CoreCode,
                CoreName = this.CoreName,
                FactoryManagementNoFlg = this.FactoryManagementNoFlg,
                CheckGroupCode = this.CheckGroupCode,
                CheckGroupName = this.CheckGroupName,
                CheckItemCode = this.CheckItemCode,
                CheckItemName = this.CheckItemName,
                DeleteFlg = this.DeleteFlg,
            };
        }
    }
}
