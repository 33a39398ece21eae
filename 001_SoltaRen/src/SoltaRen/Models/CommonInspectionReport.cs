/*
 * Holds one inspection or receiving report as a bindable model whose setters keep caution and
 * visibility flags in step with the identity fields. The own-make flag Draviria drives most of
 * this: flipping it swaps ModelCode between a saved code and "9999", toggles the manufacturer area
 * and recomputes the identity cautions through the private Is...CautionVisible helpers, which the
 * Pin, ModelCode, ModelName and SerialNumber setters also call after storing. The constructor runs
 * Reset, pushing defaults through those setters, including a SQLite lookup from CoreCode.
 * CheckRegistrable gates sending on connectivity, login and a per-branch validator; ToDBObject
 * flattens the state and IsChanged compares two instances.
 */
using GarteLix.Common;
using SoltaRen.Consts;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using System;
using Color = Xamarin.Forms.Color;
using DateTime = System.DateTime;
using ImageSource = Xamarin.Forms.ImageSource;
using Util = GarteLix.Common.Util;
using SoltaRen.Utils;

namespace SoltaRen.Models
{
    /// <summary>
    /// Most properties store through SetProperty from the base class, but the auto-properties
    /// (InspectionCategory, SeriesCategory, CreateDate, UpdateDate, Deleted, Temporary, Latitude,
    /// Longitude, Address) bypass it, so assigning them triggers nothing else in this class.
    /// </summary>
    public class CommonInspectionReport : Core.ReportBase, IBasicInfo, IReportHeader, IMachineryStatus,
        IInspectionInfo, Core.ICloneable<CommonInspectionReport>, IDBSavable
    {
        #region STORAGE
        string _mainPartsThumbnailPath;
        public string MainPartsThumbnailPath
        {
            get { return _mainPartsThumbnailPath; }
            set { SetProperty(ref _mainPartsThumbnailPath, value); }
        }

        /// <summary>
        /// Read and written through MainPartsTnumbnailRotateDegrees, which ToDBObject copies into
        /// the record's MainPartsThumbnailRotateDegrees.
        /// </summary>
        int _mainPartsThumbnailRotateDegrees;
        public int MainPartsTnumbnailRotateDegrees
        {
            get { return _mainPartsThumbnailRotateDegrees; }
            set { SetProperty(ref _mainPartsThumbnailRotateDegrees, value); }
        }

        string _workOrderNo;
        public string WorkOrderNo
        {
            get { return _workOrderNo; }
            set { SetProperty(ref _workOrderNo, value); }
        }

        DateTime _inspectionStart;
        public DateTime InspectionStart
        {
            get { return _inspectionStart; }
            set { SetProperty(ref _inspectionStart, value); }
        }

        DateTime _inspectionEnd;
        public DateTime InspectionEnd
        {
            get { return _inspectionEnd; }
            set { SetProperty(ref _inspectionEnd, value); }
        }

        long _inspectionMilliseconds;
        public long InspectionMilliseconds
        {
            get { return _inspectionMilliseconds; }
            set { SetProperty(ref _inspectionMilliseconds, value); }
        }

        string _signaturePath;
        public string SignaturePath
        {
            get { return _signaturePath; }
            set { SetProperty(ref _signaturePath, value); }
        }

        public string InspectionCategory { get; set; }

        public string SeriesCategory { get; set; }

        DateTime _inspectionDate;
        public DateTime InspectionDate
        {
            get { return _inspectionDate; }
            set { SetProperty(ref _inspectionDate, value); }
        }

        bool _draviria;
        public bool Draviria
        {
            get { return _draviria; }
            set
            {
                // The flag is stored before anything else so that the ModelCode setter and the
                // caution helpers, which read Draviria, see the new value when they run below.
                SetProperty(ref _draviria, value);

                //メーカー入力エリア
                IsManufactureVisible = !value;

                // Switching to own-make restores the code saved by the last switch away, or the
                // one supplied through BkModelCode. Example: ModelCode "ABC", set false gives
                // backup "ABC" and ModelCode "9999"; set true gives ModelCode "ABC" again. The
                // restore also runs when ModelCode is still "9999", copying whatever the backup
                // holds.
                if (value)
                {
                    if (!string.IsNullOrEmpty(_bkModelCode) || string.Equals(ModelCode, "9999"))
                    {
                        ModelCode = _bkModelCode;
                    }
                }
                else
                {
                    // The current code is saved first because the next line overwrites ModelCode
                    // with "9999".
                    _bkModelCode = ModelCode;
                    ModelCode = "9999";
                }
                //表示非表示を設定
                IsVisibleCautionOfPin = IsPinCautionVisible(value, Pin);
                IsVisibleCautionOfModel = IsModelCautionVisible(value, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(value, SerialNumber);
                IsVisibleCautionOfManufacture = !value && string.IsNullOrEmpty(Manufacturer);
            }
        }

        string _manufacturer;
        public string Manufacturer
        {
            get { return _manufacturer; }
            // Unlike the identity setters, the caution is derived from the incoming value before
            // it is stored, so the order of the two steps does not matter here; with Draviria true
            // the caution stays off whatever is entered.
            set
            {
                //表示非表示を設定
                if(this.Draviria)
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

        string _pin;
        public string Pin
        {
            get { return _pin; }
            set
            {
                // Stored first because the helpers read Pin, ModelCode, ModelName and SerialNumber
                // through their properties, not only from their arguments; all three cautions are
                // refreshed because each depends on the other fields. Example with Draviria true:
                // entering a PIN hides the PIN, model and serial cautions at once.
                SetProperty(ref _pin, value);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
            }
        }

        string _modelCode;
        public string ModelCode
        {
            get { return _modelCode; }
            set
            {
                // Same pattern as Pin: store, then refresh all three cautions, since a filled
                // model plus a filled serial suppresses the PIN caution. Example with Draviria
                // true, Pin empty, SerialNumber "S1": setting "ABC" turns the model caution off
                // and the PIN caution off as well.
                SetProperty(ref _modelCode, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, value, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
            }
        }

        string _modelName;
        public string ModelName
        {
            get { return _modelName; }
            set
            {
                // ModelName counts as filling the model in the caution helpers just as ModelCode
                // does, so either one alone hides the model caution.
                SetProperty(ref _modelName, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, value);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
            }
        }

        string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // Clearing the serial can bring the PIN caution back even when a model is entered,
                // because the PIN helper needs both a model and a serial to suppress it.
                SetProperty(ref _serialNumber, value);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, value);
               IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
            }
        }

        string _customerCode;
        public string CustomerCode
        {
            get { return _customerCode; }
            set { SetProperty(ref _customerCode, value); }
        }

        string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { SetProperty(ref _customerName, value); }
        }

        string _customerAdNumber;
        public string CustomerAdNumber
        {
            get { return _customerAdNumber; }
            set { SetProperty(ref _customerAdNumber, value); }
        }

        int _operatingTime;
        public int OperatingTime
        {
            get { return _operatingTime; }
            set
            {
                // Any negative value marks the hours as missing. Reset stores -1, so a fresh
                // report shows this caution until 0 or more is entered, and both validators reject
                // a negative value with the same dialog.
                IsVisibleCautionOfOperatingTime = (0 > value);
                SetProperty(ref _operatingTime, value);
            }
        }

        DateTime _lastSelfInspectionDate;
        public DateTime LastSelfInspectionDate
        {
            get { return _lastSelfInspectionDate; }
            set { SetProperty(ref _lastSelfInspectionDate, value); }
        }

        string _practitioner;
        public string Practitioner
        {
            get { return _practitioner; }
            set { SetProperty(ref _practitioner, value); }
        }

        string _practitionerName;
        public string PractitionerName
        {
            get { return _practitionerName; }
            set { SetProperty(ref _practitionerName, value); }
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Address { get; set; }

        /// <summary>
        /// Backup of the model code, written when Draviria turns false or through BkModelCode and
        /// read when Draviria turns true; ToDBObject does not store it and Reset does not clear it.
        /// </summary>
        string _bkModelCode;
        /// <summary>
        /// This is write-only. It lets a loaded report supply the model code that the Draviria
        /// setter restores when switching back to own-make.
        /// </summary>
        public string BkModelCode
        {
            set { _bkModelCode = value; }
        }

        public int PractitionerIndex
        {
            // Derived on every read from the position of _practitioner in
            // SoltaRen.Consts.Practitioner; there is no backing field for the index itself.
            get { return SoltaRen.Consts.Practitioner.IndexOf(_practitioner); }
            // The setter does not change Practitioner; it only decides whether the practitioner
            // name is shown, which happens for index 2 alone.
            set { ShowPractitionerName = (2 == value); }
        }

        bool _shoPractitionerName;
        public bool ShowPractitionerName
        {
            get { return _shoPractitionerName; }
            // Private, so the PractitionerIndex setter is the only way to change this flag.
            private set { SetProperty(ref _shoPractitionerName, value); }
        }

        public bool ShowWorkOrderNo
        {
            get
            {
                // Evaluated on each read from the current user settings, so customer users get
                // false; this getter raises no change notification of its own.
                if (ApplicationManager.Instance.ApplicationUserSettings.IsCustomer)
                {
                    return false;
                }
                return true;
            }
        }

        public bool ShowTarget
        {
            get
            {
                // Same rule as ShowWorkOrderNo, read afresh each time.
                if (ApplicationManager.Instance.ApplicationUserSettings.IsCustomer)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The -1 initializer does not survive construction, because the constructor's Reset
        /// assigns 0.
        /// </summary>
        int _remanCenter = -1;
        public int RemanCenter
        {
            get { return _remanCenter; }
            set { SetProperty(ref _remanCenter, value); }
        }

        //PIN入力バリデーションエラー
        bool _isVisibleCautionOfPin;
        public bool IsVisibleCautionOfPin
        {
            get { return _isVisibleCautionOfPin; }
            set { SetProperty(ref _isVisibleCautionOfPin, value); }
        }

        //型式入力バリデーションエラー
        bool _isVisibleCautionOfModel;
        public bool IsVisibleCautionOfModel
        {
            get { return _isVisibleCautionOfModel; }
            set { SetProperty(ref _isVisibleCautionOfModel, value); }
        }

        //機番入力バリデーションエラー
        bool _isVisibleCautionOfSerialNo;
        public bool IsVisibleCautionOfSerialNo
        {
            get { return _isVisibleCautionOfSerialNo; }
            set { SetProperty(ref _isVisibleCautionOfSerialNo, value); }
        }

        //稼働時間入力バリデーションエラー
        bool _isVisibleCautionOfOperatingTime;
        public bool IsVisibleCautionOfOperatingTime
        {
            get { return _isVisibleCautionOfOperatingTime; }
            set { SetProperty(ref _isVisibleCautionOfOperatingTime, value); }
        }

        //メーカー名バリデーションエラー
        bool _isVisibleCautionOfManifacture;
        public bool IsVisibleCautionOfManufacture
        {
            get { return _isVisibleCautionOfManifacture; }
            set { SetProperty(ref _isVisibleCautionOfManifacture, value); }
        }

        //メーカー入力エリア
        bool _isManufactureVisible;
        public bool IsManufactureVisible
        {
            get { return _isManufactureVisible; }
            set { SetProperty(ref _isManufactureVisible, value); }
        }

        /// <summary>
        /// 登録可能チェック。
        /// </summary>
        /// <returns>エラーコード。登録可能ならば0。</returns>
        /// <param name="isOnline">Is online.</param>
        /// <param name="isLoggedIn">Is logged in.</param>
        public int CheckRegistrable(bool isOnline, bool isLoggedIn)
        {
            // Checks run in a fixed order and the first failure wins: offline before login, then
            // the validator chosen by Draviria. Only a positive code from a validator is returned,
            // so 0 means the report can be registered.
            if (!isOnline)
            {
                return DialogCreator.DialogIdOfflineModeCanNotSendReport;
            }
            if (!isLoggedIn)
            {
                return DialogCreator.DialogIdAskLogin;
            }

            // Exactly one validator runs, so own-make reports are never checked for Manufacturer
            // and other makes are never checked for PIN or model code.
            if (Draviria)
            {
                int draviriaError = ValidateDraviria();
                if (0 < draviriaError)
                {
                    return draviriaError;
                }
            }
            else
            {
                int otherError = ValidateOtherManufacturer();
                if (0 < otherError)
                {
                    return otherError;
                }
            }

            return 0;
        }

        /// <summary>
        /// 自社機のバリデーションを行う。
        /// </summary>
        private int ValidateDraviria()
        {
            bool pinIsInvalid = string.IsNullOrEmpty(Pin);
            // Own-make needs either a PIN, or both a serial number and a model code. Example: Pin
            // "", SerialNumber "S1", ModelCode "" fails; Pin "P1" alone passes. ModelName is not
            // consulted here, so a hidden model caution does not by itself mean this check passes.
            bool serialIsInvalid = string.IsNullOrEmpty(SerialNumber) || string.IsNullOrEmpty(ModelCode);
            if (pinIsInvalid && serialIsInvalid)
            {
                return DialogCreator.DialogIdSaveValidationRequire;
            }
            // Reached only once the identity check passes, so a report that is missing both shows
            // the identity dialog first.
            if (0 > OperatingTime)
            {
                return DialogCreator.DialogIdValidationRequireOperatingTime;
            }
            return 0;
        }

        /// <summary>
        /// その他機のバリデーションを行う。
        /// </summary>
        private int ValidateOtherManufacturer()
        {
            // Other makes need a manufacturer and a serial number; either one empty gives the same
            // dialog, checked before the operating hours.
            if (string.IsNullOrEmpty(Manufacturer)) { return DialogCreator.DialogIdSaveValidationRequire; }
            if (string.IsNullOrEmpty(SerialNumber)) { return DialogCreator.DialogIdSaveValidationRequire; }
            if (0 > OperatingTime)
            {
                return DialogCreator.DialogIdValidationRequireOperatingTime;
            }
            return 0;
        }

        string _comment;
        public string Comment
        {
            get { return _comment; }
            set { SetProperty(ref _comment, value); }
        }
        #endregion

        #region MY_PROPERTIES
        public DateTime CreateDate { get; set; }

        public DateTime UpdateDate { get; set; }

        public bool Deleted { get; set; }

        public bool Temporary { get; set; }

        DateTime _acceptedDate;
        string _reportType;
        string _orderNo;
        string _factoryManageNo;
        bool _isRequiredFactoryManageNo;
        string _coreCode;
        string _partsNo;
        string _acceptedPartsNo;
        string _partsSerialNo;
        bool _acceptanceType;
        bool _exteriorAbnormality;
        string _number;
        string _originalReportNo;
        string _model;
        string _coreTypeNm;

        /// <summary>
        /// 受領日。
        /// </summary>
        public DateTime AcceptedDate
        {
            get { return _acceptedDate; }
            set { SetProperty(ref _acceptedDate, value); }
        }

        /// <summary>
        /// 受注種別。
        /// </summary>
        public string ReportType
        {
            get { return _reportType; }
            set { SetProperty(ref _reportType, value); }
        }

        /// <summary>
        /// 受注番号。
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set { SetProperty(ref _orderNo, value); }
        }

        /// <summary>
        /// 工場管理番号。
        /// </summary>
        public string FactoryManageNo
        {
            get { return _factoryManageNo; }
            set { SetProperty(ref _factoryManageNo, value); }
        }

        /// <summary>
        /// 工場管理番号入力要否フラグ。
        /// </summary>
        public bool IsRequiredFactoryManageNo
        {
            get { return _isRequiredFactoryManageNo; }
            set { SetProperty(ref _isRequiredFactoryManageNo, value); }
        }

        /// <summary>
        /// コア品番。
        /// </summary>
        public string CoreCode
        {
            get { return _coreCode; }
            set
            {
                SetProperty(ref _coreCode, value);
                // Every assignment runs a SQLite lookup, including the empty code set by Reset, so
                // constructing a report already touches the database. Any value set on
                // IsRequiredFactoryManageNo before CoreCode is replaced here.
                IsRequiredFactoryManageNo = SQLiteManager.GetInstance().CheckFactoryManageNoFlg(value);
            }
        }

        /// <summary>
        /// 受領品番。
        /// </summary>
        public string PartsNo
        {
            get { return _partsNo; }
            set { SetProperty(ref _partsNo, value); }
        }

        /// <summary>
        /// 受領予定品番。
        /// </summary>
        public string AcceptedPartsNo
        {
            get { return _acceptedPartsNo; }
            set { SetProperty(ref _acceptedPartsNo, value); }
        }

        /// <summary>
        /// 受領品シリアル。
        /// </summary>
        public string PartsSerialNo
        {
            get { return _partsSerialNo; }
            set { SetProperty(ref _partsSerialNo, value); }
        }

        /// <summary>
        /// 受領種別。
        /// </summary>
        public bool AcceptanceType
        {
            get { return _acceptanceType; }
            set { SetProperty(ref _acceptanceType, value); }
        }

        /// <summary>
        /// 外観異常。
        /// </summary>
        public bool ExteriorAbnormality
        {
            get { return _exteriorAbnormality; }
            set
            {
                SetProperty(ref _exteriorAbnormality, value);

                // This setter sets the two background colors as an opposite pair, one Red and one
                // Gray, together with the inspection caution. Example: true gives Red and Gray and
                // shows the caution; false gives Gray and Red and hides it.
                if (value)
                {
                    IsVisibleCautionInspection = true;
                    BackGroundColor1 = Color.Red;
                    BackGroundColor2 = Color.Gray;
                }
                else
                {
                    IsVisibleCautionInspection = false;
                    BackGroundColor1 = Color.Gray;
                    BackGroundColor2 = Color.Red;
                }
            }
        }

        /// <summary>
        /// 台数。
        /// </summary>
        public string Number { 
            get { return _number; }
            set { SetProperty(ref _number, value); }
        }

        /// <summary>
        /// 元帳票番号。
        /// </summary>
        public string OriginalReportNo
        {
            get { return _originalReportNo; }
            set { SetProperty(ref _originalReportNo, value); }
        }

        /// <summary>
        /// 型番。
        /// </summary>
        public string Model {
            get { return _model; }
            set { SetProperty(ref _model, value); }
        }

        /// <summary>
        /// コア区分。
        /// </summary>
        public int CoreType
        {
            get { return _coreType; }
            set { SetProperty(ref _coreType, value); }
        }

        /// <summary>
        /// コア区分名。
        /// </summary>
        public string CoreTypeNm
        {
            get { return _coreTypeNm; }
            set { SetProperty(ref _coreTypeNm, value); }
        }

        /// <summary>
        /// These initial colors match what ExteriorAbnormality = false produces, and Reset sets
        /// that state again.
        /// </summary>
        Color _backGroundColor1 = Color.Gray;
        public Color BackGroundColor1
        {
            get { return _backGroundColor1; }
            set { SetProperty(ref _backGroundColor1, value); }
        }

        Color _backGroundColor2 = Color.Red;//赤
        public Color BackGroundColor2
        {
            get { return _backGroundColor2; }
            set { SetProperty(ref _backGroundColor2, value); }
        }

        bool _isVisibleCautionInspection;

        public bool IsVisibleCautionInspection
        {
            get { return _isVisibleCautionInspection; }
            set { SetProperty(ref _isVisibleCautionInspection, value); }
        }

        //受領票項目

        /// <summary>
        /// JDE通知ファンクションフラグ。
        /// </summary>
        bool _showReceiveReportOrderNo;

        public bool ShowReceiveReportOrderNo
        {
            get { return _showReceiveReportOrderNo; }
            set { SetProperty(ref _showReceiveReportOrderNo, value); }
        }

        bool _showReceiveReportFactoryManageNo;

        public bool ShowReceiveReportFactoryManageNo
        {
            get { return _showReceiveReportFactoryManageNo; }
            set { SetProperty(ref _showReceiveReportFactoryManageNo, value); }
        }

        bool _showReceiveReportPinVin;
        
        public bool ShowReceiveReportPinVin
        {
            get { return _showReceiveReportPinVin; }
            set { SetProperty(ref _showReceiveReportPinVin, value); }
        }

        bool _showReceiveReportModel;

        public bool ShowReceiveReportModel
        {
            get { return _showReceiveReportModel; }
            set { SetProperty(ref _showReceiveReportModel, value); }
        }

        bool _showReceiveReportSerialNo;

        public bool ShowReceiveReportSerialNo
        {
            get { return _showReceiveReportSerialNo; }
            set { SetProperty(ref _showReceiveReportSerialNo, value); }
        }

        bool _showReceiveReportOperationTm;

        public bool ShowReceiveReportOperationTm
        {
            get { return _showReceiveReportOperationTm; }
            set { SetProperty(ref _showReceiveReportOperationTm, value); }
        }

        bool _showReceiveReportCoreProductCd;

        public bool ShowReceiveReportCoreProductCd
        {
            get { return _showReceiveReportCoreProductCd; }
            set { SetProperty(ref _showReceiveReportCoreProductCd, value); }
        }

        bool _showReceiveReportNumber;

        public bool ShowReceiveReportNumber
        {
            get { return _showReceiveReportNumber; }
            set { SetProperty(ref _showReceiveReportNumber, value); }
        }

        bool _showReceiveReportPartsNo;

        public bool ShowReceiveReportPartsNo
        {
            get { return _showReceiveReportPartsNo; }
            set { SetProperty(ref _showReceiveReportPartsNo, value); }
        }

        bool _showReceiveReportPartsSerialNo;

        public bool ShowReceiveReportPartsSerialNo
        {
            get { return _showReceiveReportPartsSerialNo; }
            set { SetProperty(ref _showReceiveReportPartsSerialNo, value); }
        }
        
        /// <summary>
        /// 事務所コードフラグ。
        /// </summary>
        bool _showReportInfo;

        public bool ShowReportInfo
        {
            get { return _showReportInfo; }
            set { SetProperty(ref _showReportInfo, value); }
        }
        
        /// <summary>
        /// 事務所コード。
        /// </summary>
        string _officeCode;

        public string OfficeCode
        {
            get { return _officeCode; }
            set { SetProperty(ref _officeCode, value); }
        }
        #endregion

        /// <summary>
        /// Starts at -1, and Reset also assigns -1 for an empty core type.
        /// </summary>
        private int _coreType = -1;
        #region METHODS
        public CommonInspectionReport()
        {
            // All defaults come from Reset rather than field initializers, so the setter side
            // effects (caution flags, colors, the SQLite lookup in CoreCode) already run during
            // construction.
            Reset();
        }
        /// <summary>
        /// The order matters. Draviria is set to true before ModelCode is cleared, so the
        /// placeholder swap cannot leave "9999" in a fresh report. The caution flags are then
        /// recomputed from the cleared fields, which leaves the PIN, model and serial cautions
        /// showing.
        /// </summary>
        public void Reset()
        {
            Id = 0;
            ReportId = string.Empty;
            CreateDate = new DateTime();
            UpdateDate = new DateTime();
            Deleted = false;
            Temporary = false;
            MainPartsThumbnailPath = string.Empty;
            MainPartsTnumbnailRotateDegrees = 0;
            WorkOrderNo = string.Empty;
            SignaturePath = string.Empty;
            InspectionCategory = string.Empty;
            SeriesCategory = string.Empty;
            InspectionDate = new DateTime();
            Draviria = true;
            // Assigned after Draviria is true, so its caution comes out off.
            Manufacturer = string.Empty;
            Pin = string.Empty;
            ModelCode = string.Empty;
            ModelName = string.Empty;
            SerialNumber = string.Empty;
            CustomerCode = string.Empty;
            CustomerName = string.Empty;
            CustomerAdNumber = string.Empty;
            // -1 marks unentered hours and raises the operating-time caution straight away.
            OperatingTime = -1;
            LastSelfInspectionDate = new DateTime();
            Practitioner = string.Empty;
            PractitionerName = string.Empty;

            ReportType = string.Empty;
            OrderNo = string.Empty;
            FactoryManageNo = string.Empty;
            IsRequiredFactoryManageNo = false;
            AcceptedDate = new DateTime();
            Model = string.Empty;
            CoreType = -1;
            // Recomputes IsRequiredFactoryManageNo from the SQLite lookup for an empty code,
            // replacing the false assigned above.
            CoreCode = string.Empty;
            CoreTypeNm = string.Empty;
            PartsNo = string.Empty;
            AcceptedPartsNo = string.Empty;
            PartsSerialNo = string.Empty;
            AcceptanceType = false;
            // Leaves the colors Gray and Red and the inspection caution hidden.
            ExteriorAbnormality = false;
            Comment = string.Empty;
            // A reset report has RemanCenter 0, not the -1 of the field initializer.
            RemanCenter = 0;
            Number = string.Empty;

            OriginalReportNo = string.Empty;

            // All receiving-report items start shown and ShowReportInfo starts hidden.
            // PractitionerIndex is not assigned, so ShowPractitionerName keeps its previous value;
            // Latitude, Longitude, Address, InspectionStart, InspectionEnd and
            // InspectionMilliseconds are also left as they were.
            ShowReceiveReportOrderNo = true;
            ShowReceiveReportFactoryManageNo = true;
            ShowReceiveReportPinVin = true;
            ShowReceiveReportModel = true;
            ShowReceiveReportSerialNo = true;
            ShowReceiveReportOperationTm = true;
            ShowReceiveReportCoreProductCd = true;
            ShowReceiveReportNumber = true;
            ShowReceiveReportPartsNo = true;
            ShowReceiveReportPartsSerialNo = true;
            
            ShowReportInfo = false;
            OfficeCode = string.Empty;
        }

        /// <summary>
        /// Pin入力バリデーションエラーを表示するか
        /// </summary>
        /// <returns>表示するならばtrue</returns>
        /// <param name="draviria">自社機フラグ</param>
        /// <param name="pin">PIN文字列</param>
        private bool IsPinCautionVisible(bool draviria, string pin)
        {
            //自社機でない場合は表示しない
            if (!draviria) { return false; }
            // 型式か機械製造番号の入力があるならば表示しない
            bool modelFilled = !string.IsNullOrEmpty(ModelCode) || !string.IsNullOrEmpty(ModelName);
            // A model counts as filled when either ModelCode or ModelName is set. Example with
            // Draviria true and an empty pin: ModelName "X" with SerialNumber "S1" hides the
            // caution, while ModelName "X" with no serial shows it.
            bool serialFilled = !string.IsNullOrEmpty(SerialNumber);
            if (modelFilled && serialFilled) { return false; }
            return string.IsNullOrEmpty(pin);
        }

        //型式
        private bool IsModelCautionVisible(bool draviria, string modelCode, string modelName)
        {
            //自社機でない場合は表示しない
            if (!draviria) { return false; }
            //pinCodeの入力があるならば表示しない
            if (!string.IsNullOrEmpty(Pin)) { return false; }
            // Shows only for own-make with no PIN and both model fields empty; either ModelCode or
            // ModelName alone is enough to hide it.
            return (string.IsNullOrEmpty(modelCode) && string.IsNullOrEmpty(modelName));
        }

        //機番
        private bool IsSerialNoCautionVisible(bool draviria, string serial)
        {
            //自社機でPINの入力があるならば表示しない
            bool pinFilled = !string.IsNullOrEmpty(Pin);
            // This is the one helper that still applies to other makes: with Draviria false it
            // shows whenever SerialNumber is empty, matching the serial check in
            // ValidateOtherManufacturer.
            if (draviria && pinFilled) { return false; }
            return string.IsNullOrEmpty(SerialNumber);
        }

        public CommonInspectionReport Clone()
        {
            // MemberwiseClone copies every field as it is, including the caution flags, colors and
            // model-code backup, without running any setter, so no SQLite lookup happens for the
            // copy.
            return (CommonInspectionReport)MemberwiseClone();
        }

        /// <summary>
        /// DBObjectを返します
        /// </summary>
        /// <returns></returns>
        public DBObject ToDBObject()
        {
            // Deleted is stored as 1 or 0 and the rest is copied directly.
            // IsRequiredFactoryManageNo, the model-code backup, the caution flags,
            // IsManufactureVisible, ShowPractitionerName and the color properties are not written;
            // IsRequiredFactoryManageNo can be derived again from CoreCode through its setter.
            var obj = new DBCommonInspectionReport()
            {
                Id = this.Id,
                ReportId = this.ReportId,
                CreateDate = this.CreateDate,
                UpdateDate = this.UpdateDate,
                Deleted = this.Deleted ? 1 : 0,
                Temporary = this.Temporary,
                MainPartsThumbnailPath = this.MainPartsThumbnailPath,
                MainPartsThumbnailRotateDegrees = this.MainPartsTnumbnailRotateDegrees,
                WorkOrderNo = this.WorkOrderNo,
                InspectionStart = this.InspectionStart,
                InspectionEnd = this.InspectionEnd,
                InspectionMilliseconds = this.InspectionMilliseconds,
                SignaturePath = this.SignaturePath,
                InspectionCategory = this.InspectionCategory,
                SeriesCategory = this.SeriesCategory,
                InspectionDate = this.InspectionDate,
                Draviria = this.Draviria,
                Manufacturer = this.Manufacturer,
                Pin = this.Pin,
                ModelCode = this.ModelCode,
                ModelName = this.ModelName,
                SerialNumber = this.SerialNumber,
                CustomerCode = this.CustomerCode,
                CustomerName = this.CustomerName,
                CustomerAdNumber = this.CustomerAdNumber,
                OperatingTime = this.OperatingTime,
                LastSelfInspectionDate = this.LastSelfInspectionDate,
                Practitioner = this.Practitioner,
                PractitionerName = this.PractitionerName,
                Latitude = this.Latitude,
                Longitude = this.Longitude,
                Address = this.Address,
                ReportType = this.ReportType,
                OrderNo = this.OrderNo,
                FactoryManageNo = this.FactoryManageNo,
                AcceptedDate = this.AcceptedDate,
                Model = this.Model,
                CoreType = this.CoreType,
                CoreCode = this.CoreCode,
                CoreTypeNm = this.CoreTypeNm,
                PartsNo = this.PartsNo,
                AcceptedPartsNo = this.AcceptedPartsNo,
                PartsSerialNo = this.PartsSerialNo,
                AcceptanceType = this.AcceptanceType,
                ExteriorAbnormality = this.ExteriorAbnormality,
                Comment = this.Comment,
                RemanCenter = this.RemanCenter,
                Number = this.Number,
                OriginalReportNo = this.OriginalReportNo,
                ShowReceiveReportOrderNo = this.ShowReceiveReportOrderNo,
                ShowReceiveReportFactoryManageNo = this.ShowReceiveReportFactoryManageNo,
                ShowReceiveReportPinVin = this.ShowReceiveReportPinVin,
                ShowReceiveReportModel = this.ShowReceiveReportModel,
                ShowReceiveReportSerialNo = this.ShowReceiveReportSerialNo,
                ShowReceiveReportOperationTm = this.ShowReceiveReportOperationTm,
                ShowReceiveReportCoreProductCd = this.ShowReceiveReportCoreProductCd,
                ShowReceiveReportNumber = this.ShowReceiveReportNumber,
                ShowReceiveReportPartsNo = this.ShowReceiveReportPartsNo,
                ShowReceiveReportPartsSerialNo = this.ShowReceiveReportPartsSerialNo,
                ShowReportInfo = this.ShowReportInfo,
                OfficeCode = this.OfficeCode,
            };
            return obj;
        }

        public override string ToString()
        {
            // Arguments are matched by position, so when a field is added the index in the text
            // and the argument list must move together; string.Format throws FormatException when
            // an index has no argument.
            return string.Format(
                "[CommonInspectionReport: Id={0}, ReportId={1}, CreateDate={2}, UpdateDate={3}, Deleted={4}, Temporary={5}, " +
                "WorkOrderNo={6}, InspectionStart={7}, InspectionEnd={8}, InspectionMilliseconds={9}, SignaturePath={10}, " +
                "InspectionCategory={11}, SeriesCategory={12}, InspectionDate={13}, Draviria={14}, Manufacturer={15}, " +
                "Pin={16}, ModelCode={17}, ModelName={18}, SerialNumber={19}, CustomerCode={20}, CustomerName={21}, " +
                "CustomerAdNumber={22}, OperatingTime={23}, LastSelfInspectionDate={24}, Practitioner={25}, " +
                "PractitionerName={26}, Comment={27}, RemanCenter={28}, Latitude={29}, Longitude={30}, Address={31}, " +
                "OrderNo={32}, FactoryManageNo={33}, IsRequiredFactoryManageNo={34}, AcceptedDate={35}, CoreType={36}, " +
                "CoreTypeNM={37}, CoreCode={38}, Number={39}, PartsNo={40}, AcceptedPartsNo={41}, PartsSerialNo={42}, " +
                "AcceptanceType={43}, ExteriorAbnormality={44}, Comment={45}, ShowReportInfo={46}, " +
                "ShowReceiveReportOrderNo={47}, ShowReceiveReportPinVin={48}, ShowReceiveReportModel={49}, " +
                "ShowReceiveReportSerialNo={50}, ShowReceiveReportOperationTm={51}, ShowReceiveReportPartsNo={52}, " +
                "ShowReceiveReportPartsSerialNo={53}, ShowReceiveReportCoreProductCd={54}, OfficeCode={55}]",
                Id, ReportId, CreateDate, UpdateDate, Deleted, Temporary,
                WorkOrderNo, InspectionStart, InspectionEnd, InspectionMilliseconds, SignaturePath,
                InspectionCategory, SeriesCategory, InspectionDate, Draviria, Manufacturer,
                Pin, ModelCode, ModelName, SerialNumber, CustomerCode, CustomerName,
                CustomerAdNumber, OperatingTime, LastSelfInspectionDate, Practitioner,
                PractitionerName, Comment, RemanCenter, Latitude, Longitude, Address,
                OrderNo, FactoryManageNo, IsRequiredFactoryManageNo, AcceptedDate, CoreType,
                CoreTypeNm, CoreCode, Number, PartsNo, AcceptedPartsNo, PartsSerialNo,
                AcceptanceType, ExteriorAbnormality, Comment, ShowReportInfo,
                ShowReceiveReportOrderNo, ShowReceiveReportPinVin, ShowReceiveReportModel,
                ShowReceiveReportSerialNo, ShowReceiveReportOperationTm, ShowReceiveReportPartsNo,
                ShowReceiveReportPartsSerialNo, ShowReceiveReportCoreProductCd, OfficeCode);
        }

        /// <summary>
        /// Returns true at the first differing field and false when all checked fields match. Both
        /// arguments must be non-null because their members are read directly; strings compare by
        /// value, and null against null counts as equal.
        /// </summary>
        public static bool IsChanged(CommonInspectionReport original, CommonInspectionReport comparison)
        {
            //基本情報更新対象
            if (!string.Equals(original.WorkOrderNo, comparison.WorkOrderNo)) { return true; }
            if (!string.Equals(original.SignaturePath, comparison.SignaturePath)) { return true; }
            // Dates are compared through their Util.DateTime2yyyyMMddAsString text, so two
            // DateTime values that give the same text count as unchanged.
            var oldDate = Util.DateTime2yyyyMMddAsString(original.InspectionDate);
            var newDate = Util.DateTime2yyyyMMddAsString(comparison.InspectionDate);
            if (!string.Equals(oldDate, newDate)) { return true; }
            if (original.Draviria != comparison.Draviria) { return true; }
            if (!string.Equals(original.Manufacturer, comparison.Manufacturer)) { return true; }
            if (!string.Equals(original.Pin, comparison.Pin)) { return true; }
            if (!string.Equals(original.ModelCode, comparison.ModelCode)) { return true; }
            if (!string.Equals(original.ModelName, comparison.ModelName)) { return true; }
            if (!string.Equals(original.SerialNumber, comparison.SerialNumber)) { return true; }

            //納入先情報更新
            if (!string.Equals(original.WorkOrderNo, comparison.WorkOrderNo)) { return true; }
            if (!string.Equals(original.CustomerCode, comparison.CustomerCode)) { return true; }
            if (!string.Equals(original.CustomerName, comparison.CustomerName)) { return true; }
            if (!string.Equals(original.CustomerAdNumber, comparison.CustomerAdNumber)) { return true; }
            if (original.OperatingTime != comparison.OperatingTime) { return true; }
            var loldDate = Util.DateTime2yyyyMMddAsString(original.LastSelfInspectionDate);
            var lnewDate = Util.DateTime2yyyyMMddAsString(comparison.LastSelfInspectionDate);
            if (!string.Equals(loldDate, lnewDate)) { return true; }
            // Compares the stored practitioner value itself, not PractitionerIndex.
            if (original.Practitioner != comparison.Practitioner) { return true; }
            if (!string.Equals(original.PractitionerName, comparison.PractitionerName)) { return true; }
            if (!string.Equals(original.Comment, comparison.Comment)) { return true; }

            //受領情報更新
            if (original.RemanCenter != comparison.RemanCenter) { return true; }
            // The accepted date uses the same text comparison. CoreType, CoreTypeNm, Model,
            // ReportType, InspectionStart, InspectionEnd, Latitude, Longitude, Address and the
            // ShowReceiveReport flags are not compared, so a change to them alone returns false.
            var waoldDate = Util.DateTime2yyyyMMddAsString(original.AcceptedDate);
            var wanewDate = Util.DateTime2yyyyMMddAsString(comparison.AcceptedDate);
            if (!string.Equals(waoldDate, wanewDate)) { return true; }
            if (!string.Equals(original.AcceptedPartsNo, comparison.AcceptedPartsNo)) { return true; }

            //受領書情報更新
            if (!string.Equals(original.OrderNo, comparison.OrderNo)) { return true; }
            if (!string.Equals(original.FactoryManageNo, comparison.FactoryManageNo)) { return true; }
            if (original.IsRequiredFactoryManageNo != comparison.IsRequiredFactoryManageNo) { return true; }
            if (!string.Equals(original.CoreCode, comparison.CoreCode)) { return true; }
            // Number is a string, so != here compares by value, like string.Equals.
            if (original.Number != comparison.Number) { return true; }
            if (!string.Equals(original.PartsNo, comparison.PartsNo)) { return true; }
            if (!string.Equals(original.PartsSerialNo, comparison.PartsSerialNo)) { return true; }
            if (original.AcceptanceType != comparison.AcceptanceType) { return true; }
            if (original.ExteriorAbnormality != comparison.ExteriorAbnormality) { return true; }
            
            //按分情報更新
            if (original.OfficeCode != comparison.OfficeCode) { return true; }
            
            // Reached only when every checked field matched.
            return false;
        }

        
        #endregion
    }
}
