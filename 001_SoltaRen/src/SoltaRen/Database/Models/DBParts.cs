/*
 * Database row for one captured part image of a report: main and thumbnail file names and paths,
 * capture time, location, orientation and a class code. CreateEntity turns the row into a Parts
 * entity and takes the report key from ParentPrimaryKey when that is positive, otherwise from
 * ReportPrimaryKey. It also passes ClassCode through ConvClassCodeOldToNew. Rows with a null or
 * empty ApplicationVersion have a numeric ClassCode from 0 to 11 raised by one, and rows with any
 * version text keep their code.
 */
using System;
using SoltaRen.Data;
using SoltaRen.Models;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 部位情報
    /// </summary>
    public class DBParts : DBObjectChild, IDBLoadable<Parts>
    {
        /// <summary>
        /// 画像が削除されているかどうか
        /// </summary>
        public bool IsPictureDeleted { get; set; }

        /// <summary>
        /// 帳票プライマリーキー
        /// </summary>
        public long ReportPrimaryKey { get; set; }

        /// <summary>
        /// 帳票情報ID
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 撮影位置コード
        /// </summary>
        public string CaptureCd { get; set; }

        /// <summary>
        /// レポートカテゴリー
        /// </summary>
        public string ReportCategory { get; set; }

        /// <summary>
        /// 並び順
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
        /// 部位画像分類コード(1:外観、2;入力)
        /// </summary>
        public string ClassCode { get; set; }

        /// <summary>
        /// 状態区分
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// コメント(備考)
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 撮影日時
        /// </summary>
        public DateTime CaptureDateTime { get; set; }

        /// <summary>
        /// 撮影端末の位置情報:緯度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 撮影端末の位置情報:経度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 撮影時の端末の向き
        /// </summary>
        public int Orientation { get; set; }

        /// <summary>
        /// file_id(パーツ情報テーブルメイン部分のプライマリーキー)
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// 表示フラグ
        /// </summary>
        public bool IsDisplay { get; set; }
        

        /// <summary>
        /// 登録操作を行ったアプリケーションのバージョン
        /// </summary>
        public string ApplicationVersion {get; set; }

        /// <summary>
        /// Index, ApplicationVersion and Deleted are not copied to the entity. For the report key,
        /// ParentPrimaryKey 5 with ReportPrimaryKey 9 gives 5, while ParentPrimaryKey 0 gives 9.
        /// </summary>
        public Parts CreateEntity()
        {
            var o = new Parts
            {
                IsPictureDeleted = IsPictureDeleted,
                Id = Id,
                ReportPrimaryKey = 0 < ParentPrimaryKey ? ParentPrimaryKey : ReportPrimaryKey,
                ReportId = ReportId,
                CaptureCd = CaptureCd,
                ReportCategory = ReportCategory,
                OrderNumber = OrderNumber,
                ImgNameMain = ImgNameMain,
                ImgPathMain = ImgPathMain,
                ImgNameThumbnail = ImgNameThumbnail,
                ImgPathThumbnail = ImgPathThumbnail,
                    
                StatusCode = StatusCode,
                Comment = Comment,
                IsDisplay = IsDisplay,
                CaptureDateTime = CaptureDateTime,
                Latitude = Latitude,
                Longitude = Longitude,
                Orientation = Orientation,
                FileId = FileId,
            };

            // ClassCode is set after the initializer because its value depends on
            // ApplicationVersion through the conversion.
            var convCode = ConvClassCodeOldToNew(ApplicationVersion, ClassCode);
            o.ClassCode = convCode;

            return o;
        }

        /// <summary>
        /// ContSiteR1.1.xのバージョンの文字列に含まれる旧仕様の分類コードを新仕様に変更
        /// 取得したClassCodeを比較して、旧2桁の数値になっていれば新分類コードに変更する。
        /// </summary>
        /// <param name="version">バージョン</param>
        /// <param name="classCode">分類コード</param>
        /// <returns></returns>
        private static string ConvClassCodeOldToNew(string version, string classCode)
        {
            // Any non-empty version string counts, whatever its content, and the class code then
            // comes back unchanged.
            if (!string.IsNullOrEmpty(version))
            {
                //バージョンの文字列が入っていれば処理を抜ける
                return classCode;
            }

            int backClassCode;
            // TryParse returns false for null, empty or non-numeric codes, and those are returned
            // as they are. With the default integer style it also accepts surrounding whitespace
            // and a sign, so " 3" parses to 3.
            if (!int.TryParse(classCode, out backClassCode))
            {
                return classCode;
            }

            // Example: "0" becomes "1" and "11" becomes "12". "05" parses to 5 and comes back as
            // "6", without the leading zero. "12" and "-1" fall outside the range.
            if (0 <= backClassCode && backClassCode <= 11)
            {
                return (backClassCode + 1).ToString();
            }

            // Numbers outside 0 to 11 return the original string, not a reformatted number.
            return classCode;
        }
    }

}
