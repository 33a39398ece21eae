/*
 * Database row for one exterior part image of a reman report, keyed by core product code plus
 * large and middle codes, with image files, comment code and capture time. CreateEntity copies it
 * into a RemanPartMaster and resolves the report key the same way DBParts does: ParentPrimaryKey
 * when it is greater than 0, otherwise ReportPrimaryKey. ToString gives a one-line dump of the
 * stored columns.
 */
using System;
using SoltaRen.Data;
using SoltaRen.Models;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 外観部位情報
    /// </summary>
    public class DBRemanPartMaster : DBObjectChild, IDBLoadable<RemanPartMaster>
    {
        /// <summary>
        /// 画像が削除されているかどうか
        /// </summary>
        public bool IsPictureDeleted { get; set; }

        /// <summary>
        /// 帳票プライマリキー
        /// </summary>
        public long ReportPrimaryKey { get; set; }

        /// <summary>
        /// 表示順
        /// </summary>
        public int OrderNumber { get; set; }

        /// <summary>
        /// 撮影メイン画像のファイル名
        /// </summary>
        public string ImgNameMain { get; set; }

        /// <summary>
        /// 撮影メイン画像のフルパス
        /// </summary>
        public string ImgPathMain { get; set; }

        /// <summary>
        /// 撮影サムネール画像のファイル名
        /// </summary>
        public string ImgNameThumbnail { get; set; }

        /// <summary>
        /// 撮影サムネール画像のフルパス
        /// </summary>
        public string ImgPathThumbnail { get; set; }

        /// <summary>
        /// 部位画像分類コード
        /// </summary>
        public string ClassCode { get; set; }

        /// <summary>
        /// コア品番コード
        /// </summary>
        public string CoreProductCode { get; set; }

        /// <summary>
        /// 大区分
        /// </summary>
        public string LargeCode { get; set; }

        /// <summary>
        /// 中区分
        /// </summary>
        public string MiddleCode { get; set; }

        /// <summary>
        /// ステータスコード
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// ツール状態(0:内装外観状態既入力, 1:ツール情報未入力.)
        /// </summary>
        public int CommentType { get; set; }

        /// <summary>
        /// コメントコード(外観情報:1=OK, 2=NG)
        /// </summary>
        public string CommentCode { get; set; }

        /// <summary>
        /// コメント(備考)
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 撮影日時
        /// </summary>
        public DateTime CaptureDateTime { get; set; }

        /// <summary>
        /// 撮影時の端末の向き
        /// </summary>
        public int Orientation { get; set; }

        /// <summary>
        /// Copied to the entity by CreateEntity, unlike the inherited Deleted column.
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// Every declared column is copied. ClassCode goes across unchanged, with no version-based
        /// conversion like the one in DBParts. Example: ParentPrimaryKey 0 with ReportPrimaryKey 12
        /// gives 12, and ParentPrimaryKey 3 gives 3 whatever ReportPrimaryKey holds.
        /// </summary>
        public RemanPartMaster CreateEntity()
        {
            return new RemanPartMaster
            {
                IsPictureDeleted = IsPictureDeleted,
                Id = Id,
                ReportPrimaryKey = 0 < ParentPrimaryKey ? ParentPrimaryKey : ReportPrimaryKey,
                OrderNumber = OrderNumber,
                ImgNameMain = ImgNameMain,
                ImgPathMain = ImgPathMain,
                ImgNameThumbnail = ImgNameThumbnail,
                ImgPathThumbnail = ImgPathThumbnail,
                ClassCode = ClassCode,
                CoreProductCode = CoreProductCode,
                LargeCode = LargeCode,
                MiddleCode = MiddleCode,
                StatusCode = StatusCode,
                CommentType = CommentType,
                CommentCode = CommentCode,
                Comment = Comment,
                CaptureDateTime = CaptureDateTime,
                Orientation = Orientation,
                FileId = FileId,
            };
        }

        /// <summary>
        /// Shows ReportPrimaryKey and ParentPrimaryKey as stored, not the resolved key that
        /// CreateEntity uses. Deleted appears under the label IsDeleted. Placeholders {0} to {18}
        /// match the nineteen arguments in order, and CommentType and FileId are not in the output.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[DBRemanPartMaster: IsPictureDeleted={0}, Id={1}, ReportPrimaryKey={2}, ParentPrimaryKey={3}, IsDeleted={4}, OrderNumber={5}, ImgNameMain={6}, ImgPathMain={7}, ImgNameThumbnail={8}, ImgPathThumbnail={9}, ClassCode={10}, CoreProductCode={11}, LargeCode={12}, MiddleCode={13}, StatusCode={14}, CommentCode={15}, Comment={16}, CaptureDateTime={17}, Orientation={18}]", IsPictureDeleted, Id, ReportPrimaryKey, ParentPrimaryKey, Deleted, OrderNumber, ImgNameMain, ImgPathMain, ImgNameThumbnail, ImgPathThumbnail, ClassCode, CoreProductCode, LargeCode, MiddleCode, StatusCode, CommentCode, Comment, CaptureDateTime, Orientation);
        }
    }
}
