/*
 * Holds an installation inspection report as a flat database row, including the removed and
 * installed part numbers, serial numbers and dates, and turns it into an
 * InstallationInspectionReport through CreateEntity. Several columns are renamed on the way. The
 * last inspection date is stored as text and parsed by ParseStrToDateTime.
 */
using System;
using SoltaRen.Common;
using SoltaRen.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SoltaRen.Database.Models
{
    public class DBInstallationInspectionReport : DBObject, IDBLoadable<InstallationInspectionReport>
    {
        public string ReportId { get; set; }
        public bool Temporary { get; set; }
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
        /// This free-form date text is parsed by CreateEntity into the entity's InspectionDate.
        /// </summary>
        public string LastInspectionDate { get; set; }
        public string InspectionCode { get; set; }
        public string MachineCode { get; set; }
        public string ReportType { get; set; }
        public DateTime LastSelfInspectionDate { get; set; }
        public string UnitCd { get; set; }
        public int UnitType { get; set; }
        public DateTime RemoveDate { get; set; }
        public string RemovePartsNo { get; set; }
        public string RemovePartsSerialNumber { get; set; }
        public DateTime InstallDate { get; set; }
        public string InstallPartsNo { get; set; }
        public string InstallPartsSerialNumber { get; set; }

        /// <summary>
        /// Sets the Draviria flag to false so that a new row starts without it.
        /// </summary>
        public DBInstallationInspectionReport()
        {
            IsDraviria = false;
        }

        public InstallationInspectionReport CreateEntity()
        {
            // Temporary becomes IsTemporary, InspectionCode becomes InspectionCategory,
            // MachineCode becomes SeriesCategory, Maker becomes Manufacturer, PinVin becomes Pin,
            // ProductGouki becomes SerialNumber and IsDraviria becomes Draviria. The other fields
            // keep their names, and the remove and install dates are already DateTime values that
            // are copied directly.
            return new InstallationInspectionReport
            {
                Id = Id,
                ReportId = ReportId,
                IsTemporary = Temporary,
                InspectionCategory = InspectionCode,
                SeriesCategory = MachineCode,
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
                ReportType = ReportType,
                LastSelfInspectionDate = LastSelfInspectionDate,
                InspectionDate = ParseStrToDateTime(LastInspectionDate),
                UnitCd = UnitCd,
                UnitType = UnitType,
                RemoveDate = RemoveDate,
                RemovePartsNo = RemovePartsNo,
                RemovePartsSerialNumber = RemovePartsSerialNumber,
                InstallDate = InstallDate,
                InstallPartsNo = InstallPartsNo,
                InstallPartsSerialNumber = InstallPartsSerialNumber
            };
        }

        /// <summary>
        /// Parses the same way as the method in DBDisassemblyInspectionReport. Null or empty text
        /// gives default(DateTime); otherwise the digit runs fill year, month, day, hour, minute
        /// and second in order.
        /// </summary>
        private static DateTime ParseStrToDateTime(string str)
        {
            if (string.IsNullOrEmpty(str)) return default(DateTime);

            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[\\D_]+");
            // The Trim before Split matters: a leading separator would otherwise create an empty
            // first element and shift every field by one, so "x5x6" would give year 0 instead of
            // 5.
            string[] s = r.Replace(str, " ").Trim().Split(' ');

            int year = 1, month = 1, day = 1, hour = 0, min = 0, sec = 0;

            if (0 < s.Length) int.TryParse(s[0], out year);
            if (1 < s.Length) int.TryParse(s[1], out month);
            if (2 < s.Length) int.TryParse(s[2], out day);
            if (3 < s.Length) int.TryParse(s[3], out hour);
            if (4 < s.Length) int.TryParse(s[4], out min);
            if (5 < s.Length) int.TryParse(s[5], out sec);

            // A part left at 0 by a failed TryParse, or any part beyond DateTime's ranges, makes
            // this constructor throw ArgumentOutOfRangeException.
            return new DateTime(year, month, day, hour, min, sec);
        }
    }
}
