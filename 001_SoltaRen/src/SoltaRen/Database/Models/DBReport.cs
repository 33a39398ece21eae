/*
 * Database row for one report, holding work order, machine, customer, inspection and reman part
 * details, with its dates stored as strings. CreateEntity maps the row to a Report and renames
 * several columns on the way, such as InspectionCode to InspectionCategory, MachineCode to
 * SeriesCategory, Maker to Manufacturer and ProductGouki to SerialNumber. It then converts the
 * date strings through ParseStrToDateTime. An empty InspectionStart or InspectionEnd falls back to
 * LastInspectionDate. ParseStrToDateTime reads up to six numbers in year, month, day, hour,
 * minute, second order, whatever separators lie between them.
 */
using System;
using System.Text.RegularExpressions;
using SoltaRen.Data;
using SoltaRen.Models;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 帳票DB情報
    /// </summary>
    public class DBReport : DBObject, IDBLoadable<Report>
    {
        /// <summary>
        /// 帳票情報ID
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// 一時保存フラグ
        /// </summary>
        public bool IsTemporary { get; set; }

        /// <summary>
        /// メイン画像のIndex
        /// </summary>
        public int MainPartsIndex { get; set; }

        /// <summary>
        /// メイン画像サムネイル名
        /// </summary>
        public string MainPartsThumbnailPath { get; set; }

        /// <summary>
        /// メイン画像サムネイルの回転
        /// </summary>
        public int MainPartsThumbnailRotateDegrees { get; set; }

        /// <summary>
        /// ワークオーダーNo.
        /// </summary>
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// 機種名
        /// </summary>
        public string ProductModelName { get; set; }

        /// <summary>
        /// 点検開始日時
        /// </summary>
        public string InspectionStart { get; set; }

        /// <summary>
        /// 点検終了日時
        /// </summary>
        public string InspectionEnd { get; set; }

        /// <summary>
        /// 点検時間(ミリ秒)
        /// </summary>
        public long InspectionMilliseconds { get; set; }

        /// <summary>
        /// 自社製機械かどうか
        /// </summary>
        public bool IsDraviria { get; set; }

        /// <summary>
        /// メーカー名
        /// </summary>
        public string Maker { get; set; }

        /// <summary>
        /// PIN/VIN
        /// </summary>
        public string PinVin { get; set; }

        /// <summary>
        /// 機種名称
        /// </summary>
        public string ProductModelCode { get; set; }

        /// <summary>
        /// 機種型式
        /// </summary>
        public string ProductGouki { get; set; }

        /// <summary>
        /// 稼働時間積算
        /// </summary>
        public int OperatingTime { get; set; }

        /// <summary>
        /// 顧客コード
        /// </summary>
        public string CustomerCode { get; set; }

        /// <summary>
        /// 顧客名
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 顧客AD番号
        /// </summary>
        public string CustomerAdNumber { get; set; }

        /// <summary>
        /// 最終点検日
        /// </summary>
        public string LastInspectionDate { get; set; }

        /// <summary>
        /// 問題区分
        /// </summary>
        public string ProblemType { get; set; }

        /// <summary>
        /// 指摘対象部品
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// 履歴情報
        /// </summary>
        public string AlarmInformation { get; set; }

        /// <summary>
        /// 事前情報
        /// </summary>
        public string RetroactiveInformation { get; set; }

        /// <summary>
        /// アラーム情報記入行フラグ
        /// </summary>
        public bool AddAlarm { get; set; }

        /// <summary>
        /// 事前情報記入行フラグ
        /// </summary>
        public bool AddRetroactive { get; set; }

        /// <summary>
        /// 点検情報コード
        /// </summary>
        public string InspectionCode { get; set; }

        /// <summary>
        /// 機種コード
        /// </summary>
        public string MachineCode { get; set; }

        /// <summary>
        /// 備考
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 出庫日
        /// </summary>
        public string ShipmentDt { get; set; }

        /// <summary>
        /// 返却区分
        /// </summary>
        public int ReturnType { get; set; }

        /// <summary>
        /// 帳票種別
        /// </summary>
        public string ReportType { get; set; }

        /// <summary>
        /// 訓練施設情報(FIRの番号)
        /// </summary>
        public string FirNo { get; set; }

        /// <summary>
        /// 発注No
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// コア区分
        /// </summary>
        public int CoreType { get; set; }
        
        /// <summary>
        /// 型式コア品番
        /// </summary>
        public string PartsNoCore { get; set; }

        /// <summary>
        /// 機種型式
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 型式品番
        /// </summary>
        public string PartsNo { get; set; }

        /// <summary>
        /// 工事番号
        /// </summary>
        public string PartsSerialNumber { get; set; }

        /// <summary>
        /// 返品交換理由
        /// </summary>
        public string ExchangeReason { get; set; }

        /// <summary>
        /// リマン工場
        /// </summary>
        public int RemanCenter { get; set; }

        /// <summary>
        /// 報告書番号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 支社支店名
        /// </summary>
        public string OfficeCode { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DBReport()
        {
            // A bool property already defaults to false, so this only makes the starting value
            // explicit.
            IsDraviria = false;
        }

        /// <summary>
        /// MainPartsIndex, ProblemType, Target and Deleted are not copied to the Report.
        /// LastInspectionDate is not copied under its own name; it becomes InspectionDate.
        /// </summary>
        public Report CreateEntity()
        {
            // The initializer covers every value that needs no conversion. The five date and time
            // values are set after it.
            var e = new Report
            {
                Id = Id,
                ReportId = ReportId,
                IsTemporary = IsTemporary,
                WorkOrderNo = WorkOrderNo,
                InspectionCategory = InspectionCode,
                SeriesCategory = MachineCode,
                MainPartsThumbnailPath = MainPartsThumbnailPath,
                MainPartsTnumbnailRotateDegrees = MainPartsThumbnailRotateDegrees,
                Draviria = IsDraviria,
                Manufacturer = Maker,
                Pin = PinVin,
                ModelCode = ProductModelCode,
                ModelName = ProductModelName,
                SerialNumber = ProductGouki,
                OperatingTime = OperatingTime,
                    
                CustomerCode = CustomerCode,
                CustomerName = CustomerName,
                CustomerAdNumber = CustomerAdNumber,
                    
                AlarmInformation = AlarmInformation,
                RetroactiveInformation = RetroactiveInformation,
                ExistsAlarmInformation = AddAlarm,
                ExistsRetroactiveInformation = AddRetroactive,
                    
                Comment = Comment,
                ReturnType = ReturnType,
                ReportType = ReportType,
                FirNo = FirNo,
                OrderNo = OrderNo,
                CoreType = CoreType,
                PartsNoCore = PartsNoCore,
                ProductNo = ProductNo,
                PartsNo = PartsNo,
                PartsSerialNumber = PartsSerialNumber,
                ExchangeReason = ExchangeReason,
                RemanCenter = RemanCenter,
                Number = Number,
                OfficeCode = OfficeCode,
            };

            // The same parsed value is also the fallback for the start and end below, so all three
            // can be equal when only LastInspectionDate is filled.
            e.InspectionDate = ParseStrToDateTime(LastInspectionDate);

            // Example: an empty InspectionStart with a LastInspectionDate of "12-3-4" gives a
            // start of year 12, month 3, day 4 at midnight.
            if (string.IsNullOrEmpty(InspectionStart))
            {
                e.InspectionStart = ParseStrToDateTime(LastInspectionDate);
            }
            else
            {
                e.InspectionStart = ParseStrToDateTime(InspectionStart);
            }

            // Same fallback as the start. An end that is also missing from LastInspectionDate ends
            // up as DateTime.MinValue.
            if (string.IsNullOrEmpty(InspectionEnd))
            {
                e.InspectionEnd = ParseStrToDateTime(LastInspectionDate);
            }
            else
            {
                e.InspectionEnd = ParseStrToDateTime(InspectionEnd);
            }

            // Copied as stored, not recomputed from the parsed start and end.
            e.InspectionMilliseconds = InspectionMilliseconds;

            // An empty ShipmentDt has no fallback and yields DateTime.MinValue.
            e.ShipmentDt = ParseStrToDateTime(ShipmentDt);

            return e;
        }

        /// <summary>
        /// Turns a date string into a DateTime by position of its numbers. Numbers that form no
        /// valid date throw ArgumentOutOfRangeException from the DateTime constructor.
        /// </summary>
        private static DateTime ParseStrToDateTime(string str)
        {
            // Null and empty give new DateTime(), which equals DateTime.MinValue, instead of
            // throwing.
            if (string.IsNullOrEmpty(str))
            {
                return new DateTime();
            }

            // Every run of non-digits collapses to one space, and the spaces at the start and end
            // are dropped, so the numbers keep their positions.
            var regex = new Regex(@"[\D_]+");
            var strlist = regex.Replace(str, " ").Trim().Split(' ');
            // These defaults stand for missing trailing parts. A string with only year, month and
            // day gives midnight, and one with only a year gives January 1.
            var year = 1;
            var month = 1;
            var day = 1;
            var hour = 0;
            var minute = 0;
            var seconds = 0;

            // Each TryParse overwrites its variable and sets it to 0 on failure, so the default
            // above is lost. A string with no digits, such as "--", splits into one empty part,
            // year becomes 0, and the constructor throws ArgumentOutOfRangeException. A number too
            // large for int behaves the same way.
            if (0 < strlist.Length)
            {
                int.TryParse(strlist[0], out year);
            }

            if (1 < strlist.Length)
            {
                int.TryParse(strlist[1], out month);
            }

            if (2 < strlist.Length)
            {
                int.TryParse(strlist[2], out day);
            }

            if (3 < strlist.Length)
            {
                int.TryParse(strlist[3], out hour);
            }

            if (4 < strlist.Length)
            {
                int.TryParse(strlist[4], out minute);
            }

            // Parts past the sixth are ignored. In "5:6:7.123" after a date, the 123 is the
            // seventh number and is dropped.
            if (5 < strlist.Length)
            {
                int.TryParse(strlist[5], out seconds);
            }

            // Example: "12-3-4 5:6:7" splits into 12, 3, 4, 5, 6, 7 and gives year 12, March 4,
            // 05:06:07 with Kind Unspecified. Month 13 or day 31 in a 30-day month throws.
            return new DateTime(year, month, day, hour, minute, seconds);
        }
    }
}
