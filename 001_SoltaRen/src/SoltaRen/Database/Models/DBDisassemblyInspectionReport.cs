/*
 * Holds a disassembly inspection report as a flat database row and turns it into a
 * DisassemblyInspectionReport through CreateEntity. Most columns are copied as they are, but
 * several are renamed on the way. The last inspection date is kept as text and parsed into a
 * DateTime by ParseStrToDateTime while the entity is built.
 */
using System;
using SoltaRen.Common;
using SoltaRen.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SoltaRen.Database.Models
{
	public class DBDisassemblyInspectionReport : DBObject, IDBLoadable<DisassemblyInspectionReport>
	{
        public string ReportId { get; set; }
        public bool Temporary { get; set; }
        public int MainPartsIndex { get; set; }
        public string MainPartsThumbnailPath { get; set; }
        public int MainPartsThumbnailRotateDegrees { get; set; }
        public bool IsDraviria { get; set; }
        public string Maker { get; set; }
        public string PinVin { get; set; }
        public string ProductModelName { get; set; }
        public string ProductModelCode { get; set; }
        public string ProductGouki { get; set; }
        public int OperatingTime { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAdNumber { get; set; }
        /// <summary>
        /// This free-form text is parsed by CreateEntity into the entity's InspectionDate, not into
        /// any property called LastInspectionDate.
        /// </summary>
        public string LastInspectionDate { get; set; }
        public string InspectionCode { get; set; }
        public string MachineCode { get; set; }
        public string Comment { get; set; }
        public string OrderNo { get; set; }        
        public string FactoryManageNo { get; set; }
        public int CoreType { get; set; }
        public string CoreProductCd { get; set; }
        public string ReceiveCoreProductCode { get; set; }
        public string ReceiveCoreProductName { get; set; }
        public string PartsNo { get; set; }
        public string PartsSerialNumber { get; set; }
        public string AcceptedPartsNo { get; set; }
        public DateTime DisassemblyDate { get; set; }
        public string DisassemblyType { get; set; }
        public string SalesOfficeName { get; set; }
        public string InvoiceNo { get; set; }
        public int DisassemblyLocation { get; set; }
        public string ReportType { get; set; }
        public string OriginalReportNo { get; set; }
        public DateTime LastSelfInspectionDate { get; set; }
        public string Number { get; set; }
        public string OfficeCode { get; set; }

        /// <summary>
        /// Sets the Draviria flag to false so that a new row starts without it.
        /// </summary>
        public DBDisassemblyInspectionReport()
        {
            IsDraviria = false;
        }

        public DisassemblyInspectionReport CreateEntity()
        {
            // Several column names differ from the entity's: Temporary feeds IsTemporary,
            // InspectionCode feeds InspectionCategory, MachineCode feeds SeriesCategory, Maker
            // feeds Manufacturer, PinVin feeds Pin, ProductGouki feeds SerialNumber and IsDraviria
            // feeds Draviria.
            return new DisassemblyInspectionReport
            {
                Id = Id,
                ReportId = ReportId,
                IsTemporary = Temporary,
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
                Comment = Comment,
                OrderNo = OrderNo,                
                PartsNo = PartsNo,
                FactoryManageNo = FactoryManageNo,
                CoreType = CoreType,
                CoreProductCd = CoreProductCd,
                ReceiveCoreProductCode = ReceiveCoreProductCode,
                ReceiveCoreProductName = ReceiveCoreProductName,
                AcceptedPartsNo = AcceptedPartsNo,
                PartsSerialNumber = PartsSerialNumber,
                DisassemblyDate = DisassemblyDate,
                DisassemblyLocation = DisassemblyLocation,
                DisassemblyType = DisassemblyType,
                InvoiceNo = InvoiceNo,
                ReportType = ReportType,
                Number = Number,
                OriginalReportNo = OriginalReportNo,
                LastSelfInspectionDate = LastSelfInspectionDate,
                InspectionDate = ParseStrToDateTime(LastInspectionDate),
                SalesOfficeName = SalesOfficeName,
                OfficeCode = OfficeCode
            };
        }

        /// <summary>
        /// Reads up to six runs of digits from the text, in the order year, month, day, hour,
        /// minute, second, and any non-digit characters may separate them. Null or empty input
        /// returns default(DateTime) without parsing.
        /// </summary>
        private static DateTime ParseStrToDateTime(string str)
        {
            if (string.IsNullOrEmpty(str)) return default(DateTime);

            // Each run of non-digits, however long, collapses to a single space, so "x12--3x"
            // becomes " 12 3 ".
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[\\D_]+");
            // Non-digits at the start and end are dropped, so the first part is always the year
            // and every field stays in its place.
            string[] s = r.Replace(str, " ").Trim().Split(' ');

            // Groups that are missing keep these defaults, so "x12--3x" gives year 12, month 3,
            // day 1 at 00:00:00. Groups after the sixth are ignored.
            int year = 1, month = 1, day = 1, hour = 0, min = 0, sec = 0;

            // TryParse writes 0 into its target when a group fails, for example a group too long
            // for int. Text with no digits at all leaves one empty group, which gives a year of 0.
            if (0 < s.Length) int.TryParse(s[0], out year);
            if (1 < s.Length) int.TryParse(s[1], out month);
            if (2 < s.Length) int.TryParse(s[2], out day);
            if (3 < s.Length) int.TryParse(s[3], out hour);
            if (4 < s.Length) int.TryParse(s[4], out min);
            if (5 < s.Length) int.TryParse(s[5], out sec);

            // The constructor throws ArgumentOutOfRangeException when any part is outside
            // DateTime's ranges, such as year 0, month 13 or hour 24, so text like that makes
            // CreateEntity throw.
            return new DateTime(year, month, day, hour, min, sec);
        }
    }
}
