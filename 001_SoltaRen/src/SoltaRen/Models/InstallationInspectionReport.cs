/*
 * Holds the fields of one installation report, with setters that go through SetProperty, and maps
 * them onto a DBInstallationInspectionReport row. InstallationInspectionManager fills it from
 * machine searches, unit choices and scanned parts, stores the row built by ToDBObject, and
 * serializes that same row to detect edits. Text fields start as empty strings and the two integer
 * fields at -1, so a new report holds no null text.
 */
using System;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
    /// <summary>
    /// Installation report (CS07): the machine, the unit and the removed and installed parts.
    /// </summary>
    public class InstallationInspectionReport : ReportBase, IReportHeader, IMachineryStatus, IDBSavable
    {
        /// <summary>
        /// Starts true for every new report and is stored as IsDraviria.
        /// </summary>
        private bool _draviria = true;
        private string _manufacturer = string.Empty;
        private string _pin = string.Empty;
        private string _modelCode = string.Empty;
        private string _modelName = string.Empty;
        private string _serialNumber = string.Empty;
        /// <summary>
        /// Stays -1 until a value is known; the manager leaves it there when the machine's
        /// operating time does not parse.
        /// </summary>
        private int _operatingTime = -1;
        private string _customerCode = string.Empty;
        private string _customerName = string.Empty;
        private string _customerAdNumber = string.Empty;
        /// <summary>
        /// ToDBObject stores this date as text, while the other dates go into the row as DateTime.
        /// </summary>
        private DateTime _inspectionDate;
        private DateTime _lastSelfInspectionDate;
        private string _unitCd = string.Empty;
        /// <summary>
        /// -1 means no unit chosen, the same value UpdateUnitData writes when a code is not in the
        /// unit list.
        /// </summary>
        private int _unitType = -1;
        /// <summary>
        /// Default (unset) until a part is scanned; SetPartsData fills it with today only while it
        /// still holds the default value.
        /// </summary>
        private DateTime _removeDate;
        private string _removePartsNo = string.Empty;
        private string _removePartsSerialNumber = string.Empty;
        /// <summary>
        /// Same rule as the remove date, for the installed part.
        /// </summary>
        private DateTime _installDate;
        private string _installPartsNo = string.Empty;
        private string _installPartsSerialNumber = string.Empty;

        /// <summary>
        /// These five bypass SetProperty. IsDeleted is written to the row as Deleted, 1 or 0, and
        /// IsTemporary as Temporary.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsTemporary { get; set; }
        public string InspectionCategory { get; set; } = string.Empty;
        public string SeriesCategory { get; set; } = string.Empty;
        public string ReportType { get; set; } = string.Empty;

        public bool Draviria { get { return _draviria; } set { SetProperty(ref _draviria, value); } }
        public string Manufacturer { get { return _manufacturer; } set { SetProperty(ref _manufacturer, value); } }
        public string Pin { get { return _pin; } set { SetProperty(ref _pin, value); } }
        public string ModelCode { get { return _modelCode; } set { SetProperty(ref _modelCode, value); } }
        public string ModelName { get { return _modelName; } set { SetProperty(ref _modelName, value); } }
        public string SerialNumber { get { return _serialNumber; } set { SetProperty(ref _serialNumber, value); } }
        public int OperatingTime { get { return _operatingTime; } set { SetProperty(ref _operatingTime, value); } }
        public string CustomerCode { get { return _customerCode; } set { SetProperty(ref _customerCode, value); } }
        public string CustomerName { get { return _customerName; } set { SetProperty(ref _customerName, value); } }
        public string CustomerAdNumber { get { return _customerAdNumber; } set { SetProperty(ref _customerAdNumber, value); } }
        public DateTime InspectionDate { get { return _inspectionDate; } set { SetProperty(ref _inspectionDate, value); } }
        public DateTime LastSelfInspectionDate { get { return _lastSelfInspectionDate; } set { SetProperty(ref _lastSelfInspectionDate, value); } }
        public string UnitCd { get { return _unitCd; } set { SetProperty(ref _unitCd, value); } }
        public int UnitType { get { return _unitType; } set { SetProperty(ref _unitType, value); } }
        public DateTime RemoveDate { get { return _removeDate; } set { SetProperty(ref _removeDate, value); } }
        public string RemovePartsNo { get { return _removePartsNo; } set { SetProperty(ref _removePartsNo, value); } }
        public string RemovePartsSerialNumber { get { return _removePartsSerialNumber; } set { SetProperty(ref _removePartsSerialNumber, value); } }
        public DateTime InstallDate { get { return _installDate; } set { SetProperty(ref _installDate, value); } }
        public string InstallPartsNo { get { return _installPartsNo; } set { SetProperty(ref _installPartsNo, value); } }
        public string InstallPartsSerialNumber { get { return _installPartsSerialNumber; } set { SetProperty(ref _installPartsSerialNumber, value); } }

        public InstallationInspectionReport Clone()
        {
            // Shallow copy; the fields declared here are strings, numbers, bools and dates, so
            // setting a property on the copy leaves the original's fields unchanged.
            return (InstallationInspectionReport)MemberwiseClone();
        }

        /// <summary>
        /// The row of DBInstallationInspectionReport; the inspection date is stored as text the
        /// same way as the other report rows.
        /// </summary>
        public DBObject ToDBObject()
        {
            // Several names differ in the row: Pin goes to PinVin, SerialNumber to ProductGouki,
            // InspectionCategory to InspectionCode and SeriesCategory to MachineCode. A property
            // left out of this mapping is neither written by the manager nor seen by its edit
            // check.
            return new DBInstallationInspectionReport
            {
                Id = Id,
                ReportId = ReportId,
                Deleted = IsDeleted ? 1 : 0,
                Temporary = IsTemporary,
                IsDraviria = Draviria,
                Maker = Manufacturer,
                PinVin = Pin,
                ProductModelCode = ModelCode,
                ProductModelName = ModelName,
                ProductGouki = SerialNumber,
                OperatingTime = OperatingTime,
                CustomerCode = CustomerCode,
                CustomerName = CustomerName,
                CustomerAdNumber = CustomerAdNumber,
                LastInspectionDate = GarteLix.Common.Util.DateTime2yyyyMMddHHmmssAsString(InspectionDate),
                InspectionCode = InspectionCategory,
                MachineCode = SeriesCategory,
                ReportType = ReportType,
                LastSelfInspectionDate = LastSelfInspectionDate,
                UnitCd = UnitCd,
                UnitType = UnitType,
                RemoveDate = RemoveDate,
                RemovePartsNo = RemovePartsNo,
                RemovePartsSerialNumber = RemovePartsSerialNumber,
                InstallDate = InstallDate,
                InstallPartsNo = InstallPartsNo,
                InstallPartsSerialNumber = InstallPartsSerialNumber,
            };
        }
    }
}
