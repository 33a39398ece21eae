/*
 * Database row for the functional-parts master, with the same properties as MasterRemanParts.
 * CreateEntity rebuilds the full entity, including its key. The static CreateClassMaster builds an
 * entity from any given row without setting Primarykey, so its result is not tied to the source
 * row.
 */
using SoltaRen.Data;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 型式別機能部品マスタ情報
    /// </summary>
    public class DBMasterRemanParts : MasterDBObject, IDBLoadable<MasterRemanParts>
    {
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
        /// The version 1 passed to MasterDBObject becomes the MasterVersion of every row, including
        /// rows made by MasterRemanParts.ToDBObject.
        /// </summary>
        public DBMasterRemanParts()
            : base(1)
        {
        }

        /// <summary>
        /// Copies Id into Primarykey, so calling ToDBObject on the result produces a row with the
        /// same Id. MasterVersion and Deleted are not carried over.
        /// </summary>
        public MasterRemanParts CreateEntity()
        {
            return new MasterRemanParts
            {
                Primarykey = this.Id,
                CoreProductCd = this.CoreProductCd,
                CoreProductNm = this.CoreProductNm,
                CoreProductSimpleCd = this.CoreProductSimpleCd,
                LargeClassCd = this.LargeClassCd,
                LargeClassNm = this.LargeClassNm,
                ClassSerial = this.ClassSerial,
                MiddleClassCd = this.MiddleClassCd,
                MiddleClassNm = this.MiddleClassNm,
                Required = this.Required,
                FreeComment = this.FreeComment,
                Sort = this.Sort,
            };
        }

        /// <summary>
        /// Unlike CreateEntity, this copies every column except Id, so the returned entity keeps
        /// the Primarykey that a new MasterRemanParts starts with. A row made from it by ToDBObject
        /// therefore does not carry obj.Id. A null obj throws NullReferenceException on the first
        /// property read.
        /// </summary>
        public static MasterRemanParts CreateClassMaster(DBMasterRemanParts obj)
        {
            return new MasterRemanParts
            {
                CoreProductCd = obj.CoreProductCd,
                CoreProductNm = obj.CoreProductNm,
                CoreProductSimpleCd = obj.CoreProductSimpleCd,
                LargeClassCd = obj.LargeClassCd,
                LargeClassNm = obj.LargeClassNm,
                MiddleClassCd = obj.MiddleClassCd,
                MiddleClassNm = obj.MiddleClassNm,
                ClassSerial = obj.ClassSerial,
                Required = obj.Required,
                FreeComment = obj.FreeComment,
                Sort = obj.Sort,
            };
        }
    }
}
