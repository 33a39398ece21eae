/*
 * Holds one row of the per-core-part-number functional-parts master, grouped by large and middle
 * class codes, with a display order in Sort. ToDBObject maps it to a DBMasterRemanParts row with
 * Primarykey carried into Id, and DBMasterRemanParts.CreateEntity maps it back the same way. Clone
 * gives a separate object whose properties can be reassigned without touching the original.
 */
using SoltaRen.Database.Models;

namespace SoltaRen.Data
{
    /// <summary>
    /// 型式別機能部品マスタ情報
    /// </summary>
    public class MasterRemanParts : GarteLix.Data.MasterObject, IDBSavable
    {
        /// <summary>
        /// マスタ情報クラスのバージョン
        /// </summary>
        public const string Version = "1.0.0";

        /// <summary>
        /// コア品番
        /// </summary>
        public string CoreProductCd { get; set; }

        /// <summary>
        /// コア品番名
        /// </summary>
        public string CoreProductNm { get; set; }

        /// <summary>
        /// コア品番(簡易)
        /// </summary>
        public string CoreProductSimpleCd { get; set; }

        /// <summary>
        /// 大区分Cd
        /// </summary>
        public string LargeClassCd { get; set; }

        /// <summary>
        /// 大区分名
        /// </summary>
        public string LargeClassNm { get; set; }

        /// <summary>
        /// 撮影箇所分類基準
        /// </summary>
        public string ClassSerial { get; set; }

        /// <summary>
        /// 中区分Cd
        /// </summary>
        public string MiddleClassCd { get; set; }

        /// <summary>
        /// 中区分名
        /// </summary>
        public string MiddleClassNm { get; set; }

        /// <summary>
        /// 必須区分
        /// </summary>
        public string Required { get; set; }

        /// <summary>
        /// 自由記入欄有無
        /// </summary>
        public string FreeComment { get; set; }

        /// <summary> 
        /// 表示順
        /// </summary>
        public int Sort { get; set; }
        
        /// <summary>
        /// Copies all eleven properties plus the key, with Primarykey stored as Id. The result is
        /// typed as DBObject, and its MasterVersion is 1 from the DBMasterRemanParts constructor.
        /// </summary>
        public DBObject ToDBObject()
        {
            return new DBMasterRemanParts()
            {
                Id = this.Primarykey,
                CoreProductCd = CoreProductCd,
                CoreProductNm = CoreProductNm,
                CoreProductSimpleCd = CoreProductSimpleCd,
                LargeClassCd = LargeClassCd,
                LargeClassNm = LargeClassNm,
                ClassSerial = ClassSerial,
                MiddleClassCd = MiddleClassCd,
                MiddleClassNm = MiddleClassNm,
                Required = Required,
                FreeComment = FreeComment,
                Sort = Sort,
            };
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy of every field, including those inherited from
        /// GarteLix.Data.MasterObject. The copy gets the same Primarykey and the same string
        /// references. Because strings are immutable, reassigning a property on either object
        /// leaves the other unchanged.
        /// </summary>
        public MasterRemanParts Clone()
        {
            return (MasterRemanParts) this.MemberwiseClone();
        }

        /// <summary>
        /// Placeholders {0} to {11} match the twelve arguments in order. Adding a field needs both
        /// a new placeholder and a new argument, or string.Format throws FormatException.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[MasterRemanParts: PrimaryKey={0}, CoreProductCd={1}, CoreProductNm={2}, CoreProductSimpleCd={3}, LargeClassCd={4}, LargeClassNm={5}, ClassSerial={6}, MiddleClassCd={7}, MiddleClassNm={8}, Required={9}, FreeComment={10}, Sort={11}]", Primarykey, CoreProductCd, CoreProductNm, CoreProductSimpleCd, LargeClassCd, LargeClassNm, ClassSerial, MiddleClassCd, MiddleClassNm, Required, FreeComment, Sort);
        }
    }
}
