/*
 * Report header model bound to the entry screens and saved through ToDBObject. Setting Draviria,
 * ModelCode, ModelName, SerialNumber, Pin, Manufacturer, OperatingTime or ReturnType recomputes
 * the matching IsVisibleCaution flags, and the model and serial setters also recolor the search
 * button, so every setter keeps the warnings in line with the field it just changed. Draviria
 * swaps ModelCode with a private backup, putting "9999" in while it is false. ReturnType and
 * CoreType clear FirNo and PartsNoCore for some values. The constructor runs Reset, whose order of
 * assignments decides the starting warning states.
 */
using System;
using GarteLix.Common;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Models.Core;
using SoltaRen.Database.Models;

namespace SoltaRen.Models
{
    /// <summary>
    /// Id and ReportId come from ReportBase; this class adds the header fields and the rules that
    /// decide which entry warnings are shown.
    /// </summary>
    public class Report : ReportBase, IReportHeader, IDBSavable
    {
        /// <summary>
        /// Written as 1 or 0 in the Deleted column by ToDBObject.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsTemporary { get; set; }

        //作業指示書番号
        private string _workOrderNo;

        //点検開始
        private DateTime _inspectionStart;

        //点検終了
        private DateTime _inspectionEnd;

        //点検時間
        private long _inspectionMilliseconds;

        //点検種別（内容）
        public string InspectionCategory { get; set; }

        //点検機種
        public string SeriesCategory { get; set; }

        //メインILMサムネイル画像
        private string _mainPartsThumbnailPath;

        //メインILMサムネイル画像表示角度
        private int _mainPartsThumbnailRotateDegrees;

        //私有フラグ
        private bool _draviria = true;

        //メーカー
        private string _manufacturer;

        //機種形式
        private string _modelName = string.Empty;

        //機種型式
        private string _modelCode = string.Empty;

        //機種機番
        private string _serialNumber = string.Empty;

        //機種PIN
        private string _pin = string.Empty;

        //操作時間
        private int _operatingTime = -1;

        //顧客コード
        private string _customerCode = string.Empty;

        //顧客名称
        private string _customerName = string.Empty;

        //顧客AD番号
        private string _customerAdNumber = string.Empty;

        //点検日時
        private DateTime _inspectionDate;

        //アラーム情報
        private string _alarmInformation;

        //アラーム情報有無
        private bool _existsAlarmInformation;

        //レトロアクティブ情報
        private string _retroactiveInformation;

        //レトロアクティブ情報有無
        private bool _existsRetroactiveInformation;

        /// <summary>
        /// Value of ModelCode saved when Draviria is turned off, so it can be put back when
        /// Draviria is turned on again.
        /// </summary>
        private bool _addAlarmInfo;
        private bool _addRetroactiveInfo;
        private int _alarmCount;
        /// <summary>
        /// Written only through UpdateSearchButtonColor, which compares against this field before
        /// assigning the property.
        /// </summary>
        private RoundImageButton.Color _searchButtonColor;
        /// <summary>
        /// Holds the ModelCode that was in place when Draviria was last set to false; read only by
        /// the Draviria setter, written by that setter or by BkModelCode.
        /// </summary>
        private string _bkModelCode;

        private bool _isVisibleCautionOfPin;
        private bool _isVisibleCautionOfModel;
        private bool _isVisibleCautionOfSerialNo;
        private bool _isVisibleCautionOfOperatingTime;
        private bool _isVisibleCautionOfManifacture;
        private bool _isManufactureVisible;
        private string _comment;
        private DateTime _shipmentDt;
        private string _reportType;
        private string _orderNo;
        private string _coreProductCd;
        private string _firNo;
        private bool _isVisibleCautionOfFIRNo;
        private string _partsNo;
        private string _partsSerialNumber;
        private string _exchangeReason;
        private string _number;
        private string _partsNoCore;
        private string _productNo;

        public string MainPartsThumbnailPath
        { get { return _mainPartsThumbnailPath; } set { SetProperty(ref _mainPartsThumbnailPath, value); } }

        public int MainPartsTnumbnailRotateDegrees
        { get { return _mainPartsThumbnailRotateDegrees; } set { SetProperty(ref _mainPartsThumbnailRotateDegrees, value); } }

        public string WorkOrderNo
        { get { return _workOrderNo; } set { SetProperty(ref _workOrderNo, value); } }

        public DateTime InspectionStart
        { get { return _inspectionStart; } set { SetProperty(ref _inspectionStart, value); } }

        public DateTime InspectionEnd
        { get { return _inspectionEnd; } set { SetProperty(ref _inspectionEnd, value); } }

        public long InspectionMilliseconds
        { get { return _inspectionMilliseconds; } set { SetProperty(ref _inspectionMilliseconds, value); } }

        public bool Draviria
        {
            get { return _draviria; }
            set
            {
                // Stored first because the ModelCode setter called below reads Draviria and must
                // see the new value.
                SetProperty(ref _draviria, value);

                // The manufacturer entry is shown only when Draviria is false.
                IsManufactureVisible = !value;

                // Both branches run on every set, even when the value did not change: setting
                // false twice in a row backs up "9999" itself.
                if (value)
                {
                    //記入可
                    if (!string.IsNullOrEmpty(_bkModelCode) || string.Equals(ModelCode, "9999"))
                    {
                        // Restores when a backup exists or "9999" is still in place; with an empty
                        // backup and "9999" present, ModelCode becomes that empty or null backup.
                        // Example: "ABC" is backed up on the switch to false, and the switch back
                        // to true gives "ABC" again.
                        ModelCode = _bkModelCode;
                    }
                }
                else
                {
                    //記入不可
                    //値を保存してブランクにする
                    _bkModelCode = ModelCode;
                    ModelCode = "9999";
                }
                // Recomputed here too because when Draviria turns true with nothing to restore,
                // ModelCode is not assigned and its setter does not refresh the flags.
                IsVisibleCautionOfPin = IsPinCautionVisible(value, Pin);
                IsVisibleCautionOfModel = IsModelCautionVisible(value, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(value, SerialNumber);
                // Unlike the three helpers, this warning depends only on Draviria and
                // Manufacturer: it shows when Draviria is false and no manufacturer is entered.
                IsVisibleCautionOfManufacture = !value && string.IsNullOrEmpty(Manufacturer);

            }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            // The warning is computed from the incoming value before it is stored.
            set
            {
                // A missing manufacturer is only flagged when Draviria is false.
                if (Draviria)
                {
                    IsVisibleCautionOfManufacture = false;
                }
                else
                {
                    IsVisibleCautionOfManufacture = string.IsNullOrEmpty(value);
                }

                SetProperty(ref _manufacturer, value);
            }
        }

        public string ModelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                // Stored first because the PIN and serial checks read ModelName through the
                // property.
                SetProperty(ref _modelName, value);
                // All three warnings are recomputed because each depends on the others' fields:
                // the PIN warning looks at model and serial, the model and serial warnings look at
                // the PIN.
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, value);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
                UpdateSearchButtonColor();
            }
        }

        public string ModelCode
        {
            get
            {
                return _modelCode;
            }
            set
            {
                SetProperty(ref _modelCode, value);
                // The new code is passed in, while Draviria, Pin and SerialNumber are read from
                // current state.
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, value, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);

                UpdateSearchButtonColor();
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                SetProperty(ref _serialNumber, value);
                // Serial number counts toward the search button rule, so the color is refreshed
                // after the warnings.
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);

                UpdateSearchButtonColor();
            }
        }
        public string Pin
        {
            get { return _pin; }
            set
            {
                SetProperty(ref _pin, value);
                // A PIN change does not recolor the search button, whose rule ignores the PIN.
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
            }
        }

        public int OperatingTime
        {
            get { return _operatingTime; }
            set
            {
                // Any negative value, such as the -1 set by Reset, shows the warning; zero and
                // above hide it.
                IsVisibleCautionOfOperatingTime = value < 0;
                SetProperty(ref _operatingTime, value);
            }
        }
        public string CustomerCode
        { get { return _customerCode; } set { SetProperty(ref _customerCode, value); } }

        public string CustomerName
        { get { return _customerName; } set { SetProperty(ref _customerName, value); } }

        public string CustomerAdNumber
        { get { return _customerAdNumber; } set { SetProperty(ref _customerAdNumber, value); } }

        public DateTime InspectionDate
        { get { return _inspectionDate; } set { SetProperty(ref _inspectionDate, value); } }

        /// <summary>
        /// Computed on each read with DateTime.ToLocalTime; a value whose Kind is Unspecified is
        /// treated as UTC.
        /// </summary>
        public DateTime InspectionDateLocal => _inspectionDate.ToLocalTime();

        public string AlarmInformation
        { get { return _alarmInformation; } set { SetProperty(ref _alarmInformation, value); } }

        public bool ExistsAlarmInformation
        { get { return _existsAlarmInformation; } set { SetProperty(ref _existsAlarmInformation, value); } }

        public string RetroactiveInformation
        { get { return _retroactiveInformation; } set { SetProperty(ref _retroactiveInformation, value); } }

        public bool ExistsRetroactiveInformation
        { get { return _existsRetroactiveInformation; } set { SetProperty(ref _existsRetroactiveInformation, value); } }

        public bool AddAlarmInfo
        { get { return _addAlarmInfo; } set { SetProperty(ref _addAlarmInfo, value); } }

        public bool AddRetroactiveInfo
        { get { return _addRetroactiveInfo; } set { SetProperty(ref _addRetroactiveInfo, value); } }
        public int AlarmCount { get { return _alarmCount; } set { SetProperty(ref _alarmCount, value); } }
        public RoundImageButton.Color SearchButtonColor
        {
            get { return _searchButtonColor; }
            set { SetProperty(ref _searchButtonColor, value); }
        }

        public bool IsVisibleCautionOfPin
        {
            get { return _isVisibleCautionOfPin; }
            set { SetProperty(ref _isVisibleCautionOfPin, value); }
        }

        public bool IsVisibleCautionOfModel
        {
            get { return _isVisibleCautionOfModel; }
            set { SetProperty(ref _isVisibleCautionOfModel, value); }
        }

        public bool IsVisibleCautionOfSerialNo
        {
            get { return _isVisibleCautionOfSerialNo; }
            set { SetProperty(ref _isVisibleCautionOfSerialNo, value); }
        }

        public bool IsVisibleCautionOfOperatingTime
        {
            get { return _isVisibleCautionOfOperatingTime; }
            set { SetProperty(ref _isVisibleCautionOfOperatingTime, value); }
        }

        public bool IsVisibleCautionOfManufacture
        {
            get { return _isVisibleCautionOfManifacture; }
            set { SetProperty(ref _isVisibleCautionOfManifacture, value); }
        }

        public bool IsManufactureVisible
        { get { return _isManufactureVisible; } set { SetProperty(ref _isManufactureVisible, value); } }

        /// <summary>
        /// Write-only: sets the backup without touching ModelCode, so the value appears only when
        /// Draviria is next set to true.
        /// </summary>
        public string BkModelCode
        {
            set
            {
                _bkModelCode = value;
            }
        }

        /// <summary>
        /// With Draviria on, a missing PIN is flagged only while model (code or name) plus serial
        /// number are not both given.
        /// </summary>
        private bool IsPinCautionVisible(bool draviria, string pin)
        {

            // With Draviria false the PIN is never flagged.
            if (!draviria)
            {
                return false;
            }

            // Example: ModelCode "A1", SerialNumber "" and Pin "" give true; adding SerialNumber
            // "100" gives false whatever the PIN holds.
            if ((!string.IsNullOrEmpty(ModelCode) || !string.IsNullOrEmpty(ModelName)) && !string.IsNullOrEmpty(SerialNumber)) //型式、名称、機番が入力されている
            {//他の入力がされている（表示しない）
                return false;
            }

            //入力されていないならtrue
            return string.IsNullOrEmpty(pin);
        }

        private bool IsModelCautionVisible(bool draviria, string modelCode, string modelName)
        {
            if (!draviria)
            {
                return false;
            }

            // With Draviria on, a PIN entered in place of model details suppresses the model
            // warning.
            if (!string.IsNullOrEmpty(Pin))
            {
                return false;
            }

            // Flagged only when both code and name are empty, so either one clears the warning.
            return (string.IsNullOrEmpty(modelCode) && string.IsNullOrEmpty(modelName));
        }

        /// <summary>
        /// The serial parameter is unused and the stored SerialNumber is checked. When Draviria is
        /// false, an empty serial number is still flagged.
        /// </summary>
        private bool IsSerialNoCautionVisible(bool draviria, string serial)
        {
            // The PIN stands in for the serial number only while Draviria is true; example:
            // Draviria true and Pin "P1" give false even with an empty serial number.
            if (draviria && !string.IsNullOrEmpty(Pin))
            {
                return false;
            }

            return string.IsNullOrEmpty(SerialNumber);
        }

        private void UpdateSearchButtonColor()
        {
            // Green needs a model code or name plus a serial number, otherwise Red. While Draviria
            // is false ModelCode holds "9999", so a serial number alone is enough for Green.
            RoundImageButton.Color color = (RoundImageButton.Color) (((!string.IsNullOrEmpty(_modelCode) ||
                                                                  !string.IsNullOrEmpty(_modelName)) &&
                                                                  !string.IsNullOrEmpty(SerialNumber))
                ? RoundImageButton.Color.Green
                : RoundImageButton.Color.Red);

            // The property is assigned only on a real change.
            if (_searchButtonColor != color)
            {
                SearchButtonColor = color;
            }
        }

        public string Comment
        { get { return _comment; } set { SetProperty(ref _comment, value); } }

        public DateTime ShipmentDt
        { get { return _shipmentDt; } set { SetProperty(ref _shipmentDt, value); } }

        public string ReportType
        { get { return _reportType; } set { SetProperty(ref _reportType, value); } }

        public string OrderNo
        { get { return _orderNo; } set { SetProperty(ref _orderNo, value); } }

        private int _returnType = -1;
        public int ReturnType
        {
            get { return _returnType; }
            set
            {
                SetProperty(ref _returnType, value);

                // Type 0 empties the FIR number.
                if (value == 0)
                {
                    FirNo = string.Empty;
                }

                // Types 2 and 3 show the FIR warning whether or not FirNo is already filled; every
                // other value, including -1, hides it.
                if (value == 2 || value == 3)
                {
                    IsVisibleCautionOfFIRNo = true;
                }
                else
                {
                    IsVisibleCautionOfFIRNo = false;
                }
            }
        }

        private int _remanCenter = -1;
        public int RemanCenter
        { get { return _remanCenter; } set { SetProperty(ref _remanCenter, value); } }

        public string CoreProductCd
        { get { return _coreProductCd; } set { SetProperty(ref _coreProductCd, value); } }
        public string FirNo
        { get { return _firNo; } set { SetProperty(ref _firNo, value); } }
        public bool IsVisibleCautionOfFIRNo
        {
            get { return _isVisibleCautionOfFIRNo; }
            set { SetProperty(ref _isVisibleCautionOfFIRNo, value); }
        }

        public string PartsNo
        { get { return _partsNo; } set { SetProperty(ref _partsNo, value); } }

        public string PartsSerialNumber
        { get { return _partsSerialNumber; } set { SetProperty(ref _partsSerialNumber, value); } }

        public string ExchangeReason
        { get { return _exchangeReason; } set { SetProperty(ref _exchangeReason, value); } }

        public string Number
        { get { return _number; } set { SetProperty(ref _number, value); } }

        /// <summary>
        /// -1 until set; Reset puts -1 here again, which also clears PartsNoCore.
        /// </summary>
        private int _coreType = -1;
        public int CoreType
        {
            get { return _coreType; }
            set
            {
                SetProperty(ref _coreType, value);

                // Any value other than 0, including -1, empties PartsNoCore.
                if (value != 0)
                {
                    PartsNoCore = string.Empty;
                }
            }
        }

        public string PartsNoCore
        {
            get { return _partsNoCore; }
            set { SetProperty(ref _partsNoCore, value); }
        }

        public string ProductNo { get { return _productNo; } set { SetProperty(ref _productNo, value); } }

        private string _officeCode;
        public string OfficeCode { get { return _officeCode; } set { SetProperty(ref _officeCode, value); } }

        public Report()
        {
            // Reset assigns through the setters, so the warning flags and the search button color
            // are computed from its values.
            Reset();
        }

        private void Reset()
        {
            this.Id = 0;
            this.ReportId = string.Empty;
            this.IsTemporary = false;
            this.WorkOrderNo = string.Empty;
            this.InspectionCategory = string.Empty;
            this.SeriesCategory = string.Empty;
            this.MainPartsThumbnailPath = string.Empty;
            this.MainPartsTnumbnailRotateDegrees = 0;
            // Setting Draviria to false first stores the current (empty) ModelCode as the backup
            // and sets "9999". ModelCode is then set back to empty a few lines below.
            this.Draviria = false;
            // Draviria is already false here, so this empty Manufacturer raises its warning, while
            // the PIN and model warnings stay off.
            this.Manufacturer = string.Empty;
            this.Pin = string.Empty;
            // Clears the "9999" set by the Draviria step above; the backup keeps the empty
            // starting code, so a later switch to true leaves ModelCode empty.
            this.ModelCode = string.Empty;
            this.ModelName = string.Empty;
            // With Draviria false the empty serial number still shows its warning, and the search
            // button ends Red because code, name and serial are all empty.
            this.SerialNumber = string.Empty;
            // -1 shows the operating time warning from the start.
            this.OperatingTime = -1;
            this.CustomerCode = string.Empty;
            this.CustomerName = string.Empty;
            this.CustomerAdNumber = string.Empty;
			this.AlarmInformation = string.Empty;
            this.RetroactiveInformation = string.Empty;
            this.ExistsAlarmInformation = false;
            this.ExistsRetroactiveInformation = false;
            this.InspectionDate = default(DateTime);
            InspectionStart = default(DateTime);
            InspectionEnd = default(DateTime);
            InspectionMilliseconds = 0;
            Comment = string.Empty;
            Number = string.Empty;
            // 0 also clears FirNo and hides the FIR warning; RemanCenter below likewise ends at 0
            // rather than its field value of -1.
            ReturnType = 0;
            ReportType = string.Empty;
            FirNo = string.Empty;
            ShipmentDt = default(DateTime);
            OrderNo = string.Empty;
            // -1 runs the CoreType clearing of PartsNoCore before PartsNoCore is set empty again.
            CoreType = -1;
            PartsNoCore = string.Empty;
            ProductNo = string.Empty;
            PartsNo = string.Empty;
            PartsSerialNumber = string.Empty;
            ExchangeReason = string.Empty;
            RemanCenter = 0;
            OfficeCode = string.Empty;
        }

        public Report Clone()
        {
            // Shallow field copy that carries the private ModelCode backup along; no setters run,
            // so flags and colors are copied as they are.
            return (Report)MemberwiseClone();
        }

		public DBObject ToDBObject()
		{
            // Dates, including the default values left by Reset, are turned into strings by
            // Util.DateTime2yyyyMMddHHmmssAsString, and ModelCode is stored as it is, so a report
            // with Draviria false saves "9999". AddAlarm and AddRetroactive take
            // ExistsAlarmInformation and ExistsRetroactiveInformation; AddAlarmInfo,
            // AddRetroactiveInfo, AlarmCount, CoreProductCd and the warning flags are not written.
            var dbobj = new DBReport
            {
                Id = Id,
                ReportId = ReportId,
                Deleted = IsDeleted ? 1 : 0,
                IsTemporary = IsTemporary,
                MainPartsThumbnailPath = MainPartsThumbnailPath,
                MainPartsThumbnailRotateDegrees = MainPartsTnumbnailRotateDegrees,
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
                LastInspectionDate = Util.DateTime2yyyyMMddHHmmssAsString(InspectionDate),
                AlarmInformation = AlarmInformation,
                RetroactiveInformation = RetroactiveInformation,
                AddAlarm = ExistsAlarmInformation,
                AddRetroactive = ExistsRetroactiveInformation,
                InspectionCode = InspectionCategory,
                MachineCode = this.SeriesCategory,
                WorkOrderNo = WorkOrderNo,
                InspectionStart = Util.DateTime2yyyyMMddHHmmssAsString(InspectionStart),
                InspectionEnd = Util.DateTime2yyyyMMddHHmmssAsString(InspectionEnd),
                InspectionMilliseconds = InspectionMilliseconds,
                ReturnType = ReturnType,
                FirNo = FirNo,
                ReportType = ReportType,
                ShipmentDt = Util.DateTime2yyyyMMddHHmmssAsString(ShipmentDt),
                OrderNo = OrderNo,
                CoreType = CoreType,
                PartsNoCore = PartsNoCore,
                ProductNo = ProductNo,
                PartsNo = PartsNo,
                PartsSerialNumber = PartsSerialNumber,
                ExchangeReason = ExchangeReason,
                RemanCenter = RemanCenter,
                Comment = Comment,
                Number = Number,
                OfficeCode = OfficeCode,
            };

            return dbobj;

		}
	}
}
