using System;
using SoltaRen.Models;
using SQLite;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// Inspection type master row; MajorCode and MinorCode give the sort order when all rows are
    /// read.
    /// </summary>
    public class DBInspectionTypeMaster : DBObject
	{
        #region プロパティ

        /// <summary>
        /// 検査種別ｺｰﾄﾞ
        /// </summary>
        /// <value>The inspection code.</value>
        public string InspectionCode { get; set; }

        /// <summary>
        /// 検査種別名
        /// </summary>
        /// <value>The name of the inspection.</value>
        public string InspectionName { get; set; }

        /// <summary>
        /// 取扱機種分類ｺｰﾄﾞ
        /// </summary>
        /// <value>The machine code.</value>
        public string MachineCode { get; set; }

        /// <summary>
        /// 取扱機種分類名
        /// </summary>
        /// <value>The name of the machine.</value>
        public string MachineName { get; set; }

        /// <summary>
        /// 全件取得時に並び替える用大分類ｺｰﾄﾞ
        /// </summary>
        /// <value>The major code.</value>
        public string MajorCode { get; set; }

        /// <summary>
        /// 全件取得時に並び替える用小分類ｺｰﾄﾞ
        /// </summary>
        /// <value>The minor code.</value>
        public string MinorCode { get; set; }

        #endregion

        #region メソッド群

        /// <summary>
        /// DatabaseからInspectionTypeMasterクラスへ変換
        /// </summary>
        /// <returns>The inspection type master.</returns>
        /// <param name="obj">Object.</param>
        public static InspectionTypeMaster CreateInspectionTypeMaster(DBInspectionTypeMaster obj)
        {
            // Copies all six master fields one to one; fields added later must go in both methods.
            return new InspectionTypeMaster
            {
                InspectionCode = obj.InspectionCode,
                InspectionName = obj.InspectionName,
                MachineCode = obj.MachineCode,
                MachineName = obj.MachineName,
                MajorCode = obj.MajorCode,
                MinorCode = obj.MinorCode,
            };
        }

        /// <summary>
        /// InspectionTypeMasterクラスからDatabase登録オブジェクトへ変換
        /// </summary>
        /// <returns>The inspection type master.</returns>
        /// <param name="obj">Object.</param>
        public static DBInspectionTypeMaster CreateDBInspectionTypeMaster(InspectionTypeMaster obj)
        {
            return new DBInspectionTypeMaster
            {
                InspectionCode = obj.InspectionCode,
                InspectionName = obj.InspectionName,
                MachineCode = obj.MachineCode,
                MachineName = obj.MachineName,
                MajorCode = obj.MajorCode,
                MinorCode = obj.MinorCode
            };
        }

        #endregion
	}
}
