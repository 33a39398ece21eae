/*
 * Keeps the header fields of a disassembly inspection report together with caution flags that
 * follow them. Setters for Draviria, Pin, ModelCode, ModelName and SerialNumber call the three
 * private caution helpers. Those helpers also read the other current property values, so each flag
 * depends on the whole combination rather than on the one field just set. Turning Draviria off
 * parks ModelCode in _bkModelCode, and turning it back on can restore it. The constructor runs
 * Reset through the same setters, CheckRegistrable gates submission, ToDBObject copies the fields
 * into a database record, and IsChanged compares two instances field by field.
 */
namespace SoltaRen.Models
{
    using System;
    using Core;
    using Controls;
    using Utils;

    /// <summary>
    /// Report model for a disassembly inspection. Property setters keep the caution flags in step
    /// with Draviria, Pin, ModelCode, ModelName and SerialNumber, so each flag is recomputed
    /// whenever any of those changes.
    /// </summary>
    public class DisassemblyInspectionReport : ReportBase, IReportHeader, IMachineryStatus, Database.Models.IDBSavable
    {
        #region Properties

        private String _mainPartsThumbnailPath;
        /// <summary>
        /// ToDBObject writes IsDeleted as the integer 1 or 0. Reset sets IsTemporary to false but
        /// does not touch IsDeleted, which keeps the bool default of false on a new instance.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsTemporary { get; set; }
        /// <summary>
        /// Reset sets this to an empty string, and ToDBObject copies it into the record's
        /// MainPartsThumbnailPath.
        /// </summary>
        public String MainPartsThumbnailPath
        {
            get { return _mainPartsThumbnailPath; }
            set { SetProperty(ref _mainPartsThumbnailPath, value); }
        }
        private int _mainPartsThumbnailRotateDegrees;
        /// <summary>
        /// Rotation of the main parts thumbnail in degrees, 0 after Reset; ToDBObject writes it to
        /// the record's MainPartsThumbnailRotateDegrees.
        /// </summary>
        public int MainPartsTnumbnailRotateDegrees
        {
            get
            {
                return _mainPartsThumbnailRotateDegrees;
            }
            set
            {
                SetProperty(ref _mainPartsThumbnailRotateDegrees, value);
            }
        }
        /// <summary>
        /// These two are plain auto-properties that bypass SetProperty, unlike most fields here;
        /// ToDBObject writes them as InspectionCode and MachineCode respectively.
        /// </summary>
        public string InspectionCategory { get; set; }
        public string SeriesCategory { get; set; }

        private DateTime _inspectionDate;
        /// <summary>
        /// ToDBObject stores this as a string built by DateTime2yyyyMMddHHmmssAsString, whereas
        /// IsChanged compares the strings from DateTime2yyyyMMddAsString, so two values count as
        /// equal whenever that helper returns the same text for both.
        /// </summary>
        public DateTime InspectionDate
        {
            get { return _inspectionDate; }
            set { SetProperty(ref _inspectionDate, value); }
        }
        /// <summary>
        /// When Draviria is false, ModelCode is held at "9999" and its earlier value is kept in
        /// _bkModelCode until Draviria becomes true again.
        /// </summary>
        private bool _draviria;
        /// <summary>
        /// Order of assignment matters for callers that fill several fields: setting Draviria to
        /// false after ModelCode replaces the code with "9999", while setting it before leaves a
        /// later ModelCode assignment in place.
        /// </summary>
        public bool Draviria
        {
            get
            {
                return _draviria;
            }
            set
            {
                // The new value is stored before ModelCode is changed, so the ModelCode setter
                // computes its cautions against the new Draviria state.
                SetProperty(ref _draviria, value);
                if (value)
                {
                    // 自社製へ切り替え時
                    // 機種名/機種コードへ前回値があれば当該値をセット
                    if (!String.IsNullOrEmpty(_bkModelCode) || String.Equals(ModelCode, "9999"))
                    {
                        // When _bkModelCode is null or empty, this line still runs if ModelCode is
                        // "9999" and clears ModelCode to that empty value. If there is no backup
                        // and ModelCode holds anything else, ModelCode is left unchanged.
                        // _bkModelCode itself is not cleared after a restore.
                        ModelCode = _bkModelCode;
                    }
                }
                else
                {
                    // 他社製へ切り替え時
                    // 機種名/機種コードへ前回値を記憶し、機種コードへ媒体値をセット
                    _bkModelCode = ModelCode;
                    // This goes through the ModelCode setter, which recomputes the cautions and
                    // ModelCodeAndName. Because Draviria is already false at this point, the PIN
                    // and model cautions both come out false there.
                    ModelCode = "9999";
                }
                // These are recomputed in full after the swap, because ModelCode may have changed
                // above and every caution reads the current Draviria.
                IsVisibleCautionOfPin = IsPinCautionVisible(value, Pin);
                IsVisibleCautionOfModel = IsModelCautionVisible(value, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(value, SerialNumber);
                // This matches the rule in the Manufacturer setter: the caution shows only when
                // Draviria is false and Manufacturer is null or empty.
                IsVisibleCautionOfManufacture = value ? false : String.IsNullOrEmpty(Manufacturer);
            }
        }
        private String _manufacturer;
        public String Manufacturer
        {
            get
            {
                return _manufacturer;
            }
            set
            {
                // The caution is decided from the incoming value against Draviria as it is now.
                // Nothing but this setter and the Draviria setter writes the manufacturer caution.
                if (Draviria)
                {
                    IsVisibleCautionOfManufacture = false;
                }
                else
                {
                    IsVisibleCautionOfManufacture = String.IsNullOrEmpty(value);
                }

                SetProperty(ref _manufacturer, value);
            }
        }
        private String _pin;
        public String Pin
        {
            get
            {
                return _pin;
            }
            set
            {
                // A PIN affects all three cautions: if it is present, the model caution is
                // suppressed, and so is the serial caution when Draviria is true.
                SetProperty(ref _pin, value);
                // IsModelCautionVisible and IsSerialNoCautionVisible read the Pin property rather
                // than a parameter, so they depend on SetProperty having already stored the new
                // PIN. Calling them before SetProperty would evaluate against the old value.
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
            }
        }
        private string _modelCode;
        public String ModelCode
        {
            get { return _modelCode; }
            set
            {
                SetProperty(ref _modelCode, value);
                // Example: with Draviria true, Pin empty, ModelCode "" and ModelName "", the model
                // caution is true. Setting ModelCode to "A1" turns it false, but while
                // SerialNumber is still empty the PIN caution stays true, because exist2 is false
                // and the PIN is empty.
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, value, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
                // ModelCodeAndName is rebuilt from both parts on every ModelCode or ModelName
                // change; no other code in this class assigns it.
                ModelCodeAndName = SetModelCodeAndName(value, ModelName);
            }
        }

        private String _modelName;
        public String ModelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                SetProperty(ref _modelName, value);
                // This mirrors the ModelCode setter. A name alone is enough to clear the model
                // caution, and together with a serial number it also clears the PIN caution, since
                // exist1 accepts either the code or the name.
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, value);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, SerialNumber);
                ModelCodeAndName = SetModelCodeAndName(ModelCode, value);
            }
        }
        private String _modelCodeAndName;
        public String ModelCodeAndName
        {
            get { return _modelCodeAndName; }
            set { SetProperty(ref _modelCodeAndName, value); }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                SetProperty(ref _serialNumber, value);
                // Example: with Draviria false and no serial number, the serial caution is true
                // whatever the PIN holds. With Draviria true and Pin "P1", it is false even with
                // no serial number.
                IsVisibleCautionOfSerialNo = IsSerialNoCautionVisible(Draviria, value);
                IsVisibleCautionOfModel = IsModelCautionVisible(Draviria, ModelCode, ModelName);
                IsVisibleCautionOfPin = IsPinCautionVisible(Draviria, Pin);
            }
        }
        private string _customerCode;
        public string CustomerCode
        {
            get
            {
                return _customerCode;
            }
            set
            {
                SetProperty(ref _customerCode, value);
            }
        }
        private string _customerName;
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                SetProperty(ref _customerName, value);
            }
        }

        private string _customerAdNumber;
        public string CustomerAdNumber
        {
            get { return _customerAdNumber; }
            set
            {
                SetProperty(ref _customerAdNumber, value);
            }
        }

        private int _operatingTime;
        public int OperatingTime
        {
            get { return _operatingTime; }
            set
            {
                // The caution is set from the incoming value before it is stored and does not
                // depend on Draviria. Reset starts the value at -1, so a new report shows this
                // caution until a value of zero or more is assigned.
                IsVisibleCautionOfOperatingTime = value < 0;
                SetProperty(ref _operatingTime, value);
            }
        }
        private bool _isVisibleCautionOfPin;
        /// <summary>
        /// These flags are written by the setters above, and their public setters also let callers
        /// assign them directly. A direct assignment lasts only until the next setter that
        /// recomputes that flag.
        /// </summary>
        public bool IsVisibleCautionOfPin
        {
            get
            {
                return _isVisibleCautionOfPin;
            }
            set
            {
                SetProperty(ref _isVisibleCautionOfPin, value);
            }
        }
        private bool _isVisibleCautionOfModel;
        public bool IsVisibleCautionOfModel
        {
            get
            {
                return _isVisibleCautionOfModel;
            }
            set
            {
                SetProperty(ref _isVisibleCautionOfModel, value);
            }
        }
        private bool _isVisibleCautionOfSerialNo;
        public bool IsVisibleCautionOfSerialNo
        {
            get
            {
                return _isVisibleCautionOfSerialNo;
            }
            set
            {
                SetProperty(ref _isVisibleCautionOfSerialNo, value);
            }
        }

        private bool _isVisibleCautionOfOperatingTime;
        public bool IsVisibleCautionOfOperatingTime
        {
            get { return _isVisibleCautionOfOperatingTime; }
            set { SetProperty(ref _isVisibleCautionOfOperatingTime, value); }
        }

        private bool _isVisibleCautionOfManifacture;
        public bool IsVisibleCautionOfManufacture
        {
            get { return _isVisibleCautionOfManifacture; }
            set { SetProperty(ref _isVisibleCautionOfManifacture, value); }
        }
        private bool _isManufactureVisible;
        public bool IsManufactureVisible
        {
            get { return _isManufactureVisible; }
            set { SetProperty(ref _isManufactureVisible, value); }
        }
        /// <summary>
        /// True only when Draviria is true, the PIN is empty, and either the model (code or name)
        /// or the serial number is missing.
        /// </summary>
        private bool IsPinCautionVisible(bool draviria, string pin)
        {
            if (!draviria)
            {
                return false;
            }

            // ModelCode, ModelName and SerialNumber are read from the properties, not from
            // arguments. Example: Draviria true, ModelName "X", SerialNumber "" and pin "" give
            // exist1 true and exist2 false, so the method falls through and returns true.
            bool exist1 = !String.IsNullOrEmpty(ModelCode) || !String.IsNullOrEmpty(ModelName);
            bool exist2 = !String.IsNullOrEmpty(SerialNumber);

            if (exist1 && exist2)
            {
                return false;
            }

            return String.IsNullOrEmpty(pin);
        }

        /// <summary>
        /// True only when Draviria is true, the PIN is empty, and both the model code and the name
        /// are empty.
        /// </summary>
        private bool IsModelCautionVisible(bool draviria, string modelCode, string modelName)
        {
            if (!draviria)
            {
                return false;
            }

            // The PIN is read from the property rather than passed in, so a non-empty stored PIN
            // hides this caution even while the model code and name are both empty.
            if (!String.IsNullOrEmpty(Pin))
            {
                return false;
            }

            return String.IsNullOrEmpty(modelCode) && String.IsNullOrEmpty(modelName);
        }

        /// <summary>
        /// Any report with no serial number shows this caution, except when Draviria is true and a
        /// PIN is present. The serial argument is not read.
        /// </summary>
        private bool IsSerialNoCautionVisible(bool draviria, string serial)
        {
            // Example: Draviria true, Pin "" and SerialNumber "" return true. Draviria false, Pin
            // "P1" and SerialNumber "" also return true, because the PIN check only short-circuits
            // when draviria is true.
            bool exist = !String.IsNullOrEmpty(Pin);
            if (draviria && exist)
            {
                return false;
            }

            return String.IsNullOrEmpty(SerialNumber);
        }

        /// <summary>
        /// Adds the space only when the code is present. ("A1", "Pump") gives "A1 Pump", ("A1", "")
        /// gives "A1 " with a trailing space, ("", "Pump") gives "Pump", and two empty or null
        /// inputs give an empty string.
        /// </summary>
        private String SetModelCodeAndName(string code, string name)
        {
            String progress = String.Empty;
            if (!String.IsNullOrEmpty(code))
            {
                progress = code + " ";
            }
            if (!String.IsNullOrEmpty(name))
            {
                progress += name;
            }
            return progress;
        }

        private RoundImageButton.Color _searchButtonColor;
        public RoundImageButton.Color SearchButtonColor
        {
            get { return _searchButtonColor; }
            set { SetProperty(ref _searchButtonColor, value); }
        }

        private string _bkModelCode;
        /// <summary>
        /// ver4.7 検索ボタン押下後の機種名、機種コードを保存
        /// </summary>
        public string BkModelCode
        {
            // The setter has no getter, so outside code can seed the value that the Draviria
            // setter restores when switched to true, but cannot read it back.
            set { this._bkModelCode = value; }
        }
        private void UpdateSearchButtonColor()
        {
            // Enabled requires a serial number plus either a model code or a model name, the last
            // two read from the backing fields. The property is assigned only when the computed
            // color differs from the current one.
            RoundImageButton.Color currentButtonColor = (!String.IsNullOrEmpty(_modelCode)
                                                  || !String.IsNullOrEmpty(_modelName))
                                                  && !String.IsNullOrEmpty(SerialNumber) ? RoundImageButton.Color.Enabled : RoundImageButton.Color.Disabled;
            if (_searchButtonColor != currentButtonColor)
            {
                SearchButtonColor = currentButtonColor;
            }
        }
        /// <summary>
        /// Returns 0 when the report may be submitted, otherwise the first failing code in this
        /// order: offline, not logged in, then the Draviria checks. Reports with Draviria false are
        /// only checked for connection and login.
        /// </summary>
        public int CheckRegistrable(bool isOnline, bool isLoggedIn)
        {
            // Connection is checked before login. Example: a report that is both offline and
            // logged out returns the offline dialog id.
            if (!isOnline)
            {
                return DialogCreator.DialogIdOfflineModeCanNotSendReport;
            }
            if (!isLoggedIn)
            {
                return DialogCreator.DialogIdAskLogin;
            }
            if (Draviria)
            {
                int errorCode = ValidateDraviria();
                // Only a positive code counts as a failure; ValidateDraviria returns 0 when both
                // of its checks pass.
                if (0 < errorCode)
                {
                    return errorCode;
                }
            }
            return 0;
        }

        private int ValidateDraviria()
        {
            // Any non-empty PIN passes this check whatever the serial number and model code hold.
            // Without a PIN, both SerialNumber and ModelCode must be non-empty. ModelName is not
            // considered here, so PIN "", SerialNumber "S1", ModelCode "" and ModelName "Pump"
            // still return DialogIdSaveValidationRequire.
            if (String.IsNullOrEmpty(Pin) && (String.IsNullOrEmpty(SerialNumber) || String.IsNullOrEmpty(ModelCode)))
            {
                return DialogCreator.DialogIdSaveValidationRequire;
            }
            if (OperatingTime < 0)
            {
                return DialogCreator.DialogIdValidationRequireOperatingTime;
            }
            return 0;
        }

        #endregion

        #region ヘッダー入力必須項目
        /// <summary>
        /// 作業内容
        /// </summary>
        private string _comment;
        public string Comment
        {
            get { return _comment; }
            set
            {
                SetProperty(ref _comment, value);
            }
        }

        /// <summary>
        /// オーダー番号
        /// </summary>
        private string _orderNo;
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                SetProperty(ref _orderNo, value);
            }
        }

        /// <summary>
        /// 工場管理番号
        /// </summary>
        private string _factoryManageNo;
        public string FactoryManageNo
        {
            get { return _factoryManageNo; }
            set
            {
                SetProperty(ref _factoryManageNo, value);
            }
        }

        /// <summary>
        /// コア品区分ラジオボタン
        /// </summary>
        private int _coreType = -1;
        /// <summary>
        /// Both the initializer and Reset give -1; IsChanged does not compare this field.
        /// </summary>
        public int CoreType
        {
            get { return _coreType; }
            set
            {
                SetProperty(ref _coreType, value);
            }
        }

        /// <summary>
        /// コア品目コード、コア品目名称切り替え
        /// </summary>
        private string _coreProductCd;
        public string CoreProductCd
        {
            get
            {
                return _coreProductCd;
            }
            set
            {
                SetProperty(ref _coreProductCd, value);
                // The flag is recomputed on every assignment and is true only for the exact string
                // "34". Any other value, including null or empty, sets it to false.
                ShowReceiveReportNumber = value == "34";
            }
        }

        private string _coreProductName;
        public string CoreProductName
        {
            get { return _coreProductName; }
            set
            {
                SetProperty(ref _coreProductName, value);
            }
        }

        /// <summary>
        /// HPP管理コア品目コード
        /// </summary>
        private string _receiveCoreProductCode;
        public string ReceiveCoreProductCode
        {
            get { return _receiveCoreProductCode; }
            set
            {
                SetProperty(ref _receiveCoreProductCode, value);
            }
        }

        /// <summary>
        /// HPP管理コア品目名称
        /// </summary>
        private string _receiveCoreProductName;
        public string ReceiveCoreProductName
        {
            get { return _receiveCoreProductName; }
            set
            {
                SetProperty(ref _receiveCoreProductName, value);
            }
        }

        /// <summary>
        /// 製部品機番
        /// </summary>
        private string _partsNo;
        public string PartsNo
        {
            get { return _partsNo; }
            set
            {
                SetProperty(ref _partsNo, value);
            }
        }

        /// <summary>
        /// 製部品製番
        /// </summary>
        private string _partsSerialNumber;
        public string PartsSerialNumber
        {
            get { return _partsSerialNumber; }
            set
            {
                SetProperty(ref _partsSerialNumber, value);
            }
        }

        /// <summary>
        /// 引取部品機番
        /// </summary>
        private string _acceptedPartsNo;
        public string AcceptedPartsNo
        {
            get { return _acceptedPartsNo; }
            set
            {
                SetProperty(ref _acceptedPartsNo, value);
            }
        }

        /// <summary>
        /// 分解日
        /// </summary>
        private DateTime _disassemblyDate;
        public DateTime DisassemblyDate
        {
            get { return _disassemblyDate; }
            set
            {
                SetProperty(ref _disassemblyDate, value);
            }
        }

        /// <summary>
        /// 分解区分
        /// </summary>
        private string _disassemblyType;
        public string DisassemblyType
        {
            get { return _disassemblyType; }
            set
            {
                SetProperty(ref _disassemblyType, value);
            }
        }

        /// <summary>
        /// 営業所
        /// </summary>
        private string _salesOfficeName;
        public string SalesOfficeName
        {
            get { return _salesOfficeName; }
            set
            {
                SetProperty(ref _salesOfficeName, value);
            }
        }

        /// <summary>
        /// 部品請求No
        /// </summary>
        private string _invoiceNo;
        public string InvoiceNo
        {
            get { return _invoiceNo; }
            set
            {
                SetProperty(ref _invoiceNo, value);
            }
        }

        /// <summary>
        /// 分解/検査実施場所ラジオボタン
        /// </summary>
        private int _disassemblyLocation = -1;
        public int DisassemblyLocation
        {
            get { return _disassemblyLocation; }
            set
            {
                SetProperty(ref _disassemblyLocation, value);
            }
        }

        /// <summary>
        /// 帳票区分
        /// </summary>
        private string _reportType;
        public string ReportType
        {
            get { return _reportType; }
            set
            {
                SetProperty(ref _reportType, value);
            }
        }

        /// <summary>
        /// 元帳票管理番号
        /// </summary>
        private string _originalReportNo;
        public string OriginalReportNo
        {
            get { return _originalReportNo; }
            set
            {
                SetProperty(ref _originalReportNo, value);
            }
        }
        /// <summary>
        /// 前回点検日
        /// </summary>
        private DateTime _lastSelfInspectionDate;
        public DateTime LastSelfInspectionDate
        {
            get
            {
                return _lastSelfInspectionDate;
            }
            set
            {
                SetProperty(ref _lastSelfInspectionDate, value);
            }
        }

        private string _number;
        public string Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value); }
        }

        private bool _showReceiveReportNumber;
        public bool ShowReceiveReportNumber
        {
            get { return _showReceiveReportNumber; }
            set { SetProperty(ref _showReceiveReportNumber, value); }
        }

        private string _officeCode;
        public string OfficeCode
        {
            get { return _officeCode; }
            set { SetProperty(ref _officeCode, value); }
        }
        #endregion

        #region IDBSavable Implementation
        /// <summary>
        /// Each call builds a new record. IsDeleted is converted to 1 or 0, while IsTemporary and
        /// Draviria are copied as booleans. InspectionDate is turned into a string, but
        /// DisassemblyDate and LastSelfInspectionDate are copied as DateTime values. Several names
        /// change on the way: Manufacturer becomes Maker, Pin becomes PinVin, SerialNumber becomes
        /// ProductGouki, and InspectionCategory and SeriesCategory become InspectionCode and
        /// MachineCode.
        /// </summary>
        public Database.Models.DBObject ToDBObject()
        {
            return new Database.Models.DBDisassemblyInspectionReport()
            {
                Id = this.Id,
                ReportId = this.ReportId,
                Deleted = this.IsDeleted ? 1 : 0,
                Temporary = this.IsTemporary,
                MainPartsThumbnailPath = this.MainPartsThumbnailPath,
                MainPartsThumbnailRotateDegrees = this.MainPartsTnumbnailRotateDegrees,
                IsDraviria = this.Draviria,
                Maker = this.Manufacturer,
                PinVin = this.Pin,
                ProductModelCode = this.ModelCode,
                ProductModelName = this.ModelName,
                ProductGouki = this.SerialNumber,
                OperatingTime = this.OperatingTime,
                CustomerCode = this.CustomerCode,
                CustomerName = this.CustomerName,
                CustomerAdNumber = this.CustomerAdNumber,
                LastInspectionDate = GarteLix.Common.Util.DateTime2yyyyMMddHHmmssAsString(this.InspectionDate),
                InspectionCode = this.InspectionCategory,
                MachineCode = this.SeriesCategory,

                Comment = this.Comment,
                OrderNo = this.OrderNo,
                PartsNo = this.PartsNo,
                FactoryManageNo = this.FactoryManageNo,
                CoreType = this.CoreType,
                CoreProductCd = this.CoreProductCd,
                ReceiveCoreProductCode = this.ReceiveCoreProductCode,
                ReceiveCoreProductName = this.ReceiveCoreProductName,
                AcceptedPartsNo = this.AcceptedPartsNo,
                PartsSerialNumber = this.PartsSerialNumber,
                DisassemblyDate = this.DisassemblyDate,
                DisassemblyLocation = this.DisassemblyLocation,
                DisassemblyType = this.DisassemblyType,
                InvoiceNo = this.InvoiceNo,
                ReportType = this.ReportType,
                SalesOfficeName = this.SalesOfficeName,
                Number = this.Number,
                OriginalReportNo = this.OriginalReportNo,
                LastSelfInspectionDate = this.LastSelfInspectionDate,
                OfficeCode = this.OfficeCode
            };
        }
        #endregion

        /// <summary>
        /// Reset sets the fields through their setters, so the caution flags come out of the
        /// helpers rather than from direct assignment. A new report therefore shows the serial,
        /// manufacturer and operating-time cautions and hides the PIN and model ones, because
        /// Draviria is false and the serial number, manufacturer and operating time are empty or
        /// negative.
        /// </summary>
        public DisassemblyInspectionReport()
        {
            Reset();
        }

        #region private member methods

        private void Reset()
        {
            Id = 0;
            ReportId = String.Empty;
            IsTemporary = false;
            InspectionCategory = String.Empty;
            SeriesCategory = String.Empty;
            MainPartsThumbnailPath = String.Empty;
            MainPartsTnumbnailRotateDegrees = 0;
            // Setting Draviria to false here saves the current ModelCode (still null) into
            // _bkModelCode and sets ModelCode to "9999". The empty ModelCode assigned below then
            // replaces that value.
            Draviria = false;
            Manufacturer = String.Empty;
            Pin = String.Empty;
            ModelCode = String.Empty;
            ModelName = String.Empty;
            SerialNumber = String.Empty;
            // The value -1 turns on the operating-time caution, and ValidateDraviria rejects it
            // for reports with Draviria true until a value of zero or more is set.
            OperatingTime = -1;
            CustomerCode = String.Empty;
            CustomerName = String.Empty;
            CustomerAdNumber = String.Empty;
            InspectionDate = new DateTime();
            Comment = String.Empty;
            OrderNo = String.Empty;
            PartsNo = String.Empty;
            FactoryManageNo = String.Empty;
            CoreType = -1;
            // The empty code also sets ShowReceiveReportNumber to false through the CoreProductCd
            // setter, before the explicit assignment further down.
            CoreProductCd = String.Empty;
            ReceiveCoreProductCode = String.Empty;
            ReceiveCoreProductName = String.Empty;
            AcceptedPartsNo = String.Empty;
            PartsSerialNumber = String.Empty;
            DisassemblyDate = new DateTime();
            // This overrides the -1 field initializer, so every constructed report starts with 0
            // here, while CoreType stays at -1.
            DisassemblyLocation = 0;
            DisassemblyType = String.Empty;
            InvoiceNo = String.Empty;
            ReportType = String.Empty;
            SalesOfficeName = String.Empty;
            LastSelfInspectionDate = new DateTime();
            Number = String.Empty;
            ShowReceiveReportNumber = false;
            OriginalReportNo = String.Empty;
            OfficeCode = String.Empty;
        }
        #endregion

        /// <summary>
        /// MemberwiseClone makes a shallow copy without running any setter. The caution flags,
        /// _bkModelCode and every other field are copied exactly as they are, and reference-typed
        /// fields are shared with the source.
        /// </summary>
        public DisassemblyInspectionReport Clone()
        {
            return (DisassemblyInspectionReport)MemberwiseClone();
        }
        /// <summary>
        /// 入力ポートフォリオが変更されているかを判定
        /// </summary>
        public static bool IsChanged(DisassemblyInspectionReport original, DisassemblyInspectionReport comparison)
        {
            // 点検日付
            var torg = GarteLix.Common.Util.DateTime2yyyyMMddAsString(original.InspectionDate);
            // Both arguments must be non-null, since their properties are read without any check.
            // String.Equals on two strings is ordinal and case-sensitive and treats null and "" as
            // different, so a field that is null on one side and empty on the other counts as a
            // change.
            var tdes = GarteLix.Common.Util.DateTime2yyyyMMddAsString(comparison.InspectionDate);
            if (!String.Equals(torg, tdes))
                return true;
            // PIN/VIN
            if (!String.Equals(original.Pin, comparison.Pin))
                return true;
            // 機種
            if (!String.Equals(original.ModelCode, comparison.ModelCode))
                return true;
            // 機種
            if (!String.Equals(original.ModelName, comparison.ModelName))
                return true;
            // 機番
            if (!String.Equals(original.SerialNumber, comparison.SerialNumber))
                return true;
            // 稼働時間
            if (original.OperatingTime != comparison.OperatingTime)
                return true;
            // 前回点検日
            var forg = GarteLix.Common.Util.DateTime2yyyyMMddAsString(original.LastSelfInspectionDate);
            // LastSelfInspectionDate goes through the same date-string helper as InspectionDate,
            // so it counts as changed only when the two helper strings differ.
            var fdes = GarteLix.Common.Util.DateTime2yyyyMMddAsString(comparison.LastSelfInspectionDate);
            if (!String.Equals(forg, fdes))
                return true;
            // 顧客コード
            if (!String.Equals(original.CustomerCode, comparison.CustomerCode))
                return true;
            // 顧客名称
            if (!String.Equals(original.CustomerName, comparison.CustomerName))
                return true;
            // 顧客AD
            if (!String.Equals(original.CustomerAdNumber, comparison.CustomerAdNumber))
                return true;
            // ※作業内容
            if (!String.Equals(original.Comment, comparison.Comment))
                return true;
            // オーダ番号
            if (!String.Equals(original.OrderNo, comparison.OrderNo))
                return true;
            // ※製部品機番
            if (!String.Equals(original.PartsNo, comparison.PartsNo))
                return true;
            // ※工場管理番号
            if (!String.Equals(original.FactoryManageNo, comparison.FactoryManageNo))
                return true;
            // コア品目コード
            if (!String.Equals(original.CoreProductCd, comparison.CoreProductCd))
                return true;
            // ※引取部品機番
            if (!String.Equals(original.AcceptedPartsNo, comparison.AcceptedPartsNo))
                return true;
            // 製部品製番
            if (!String.Equals(original.PartsSerialNumber, comparison.PartsSerialNumber))
                return true;
            // 分解日
            var dsorg = GarteLix.Common.Util.DateTime2yyyyMMddAsString(original.DisassemblyDate);
            // DisassemblyDate is compared in the same date-string form as the other two dates.
            var dsdes = GarteLix.Common.Util.DateTime2yyyyMMddAsString(comparison.DisassemblyDate);
            if (!String.Equals(dsorg, dsdes))
                return true;
            // ※分解/検査実施場所
            if (original.DisassemblyLocation != comparison.DisassemblyLocation)
                return true;
            // 分解区分
            if (!String.Equals(original.DisassemblyType, comparison.DisassemblyType))
                return true;
            // 部品請求書ナンバー
            if (!String.Equals(original.InvoiceNo, comparison.InvoiceNo))
                return true;
            // 営業所
            if (!String.Equals(original.SalesOfficeName, comparison.SalesOfficeName))
                return true;
            // 伝票事業所コード
            if (!String.Equals(original.OfficeCode, comparison.OfficeCode))
                return true;
            // Fields not checked above, such as Draviria, Manufacturer, CoreType, ReportType,
            // Number and the thumbnail, never make a report count as changed.
            return false;
        }
    }
}
