/*
 * Builds a report-registration request and handles its reply. Callers fill Args, PhotoArgs and
 * AcceptanceResultsArgs through their nested Builder classes and pass the built objects to the
 * constructor. The constructor serializes them by hand into a JSON body and sets Content once.
 * Empty strings, default dates and non-positive counts are left out, while a few numeric fields
 * are always written. The overrides supply the endpoint, timeout, authentication header and reply
 * parsing for the FENNETORestOperation base. When the reply's Result is "0", OnRegisteredAsync
 * subscribers receive the constructor's primary key and the returned report id, and the handler
 * list is cleared after every parse.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Network.Model;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SoltaRen.Network.Operations
{

    /// <summary>
    /// One instance represents a single request: the body is fixed in the constructor, and the
    /// primary key is kept so the reply handler can report which local record was registered.
    /// </summary>
    public class GarteLixShotRemanReportRegistrationOperation : FENNETORestOperation
    {

        /// <summary>
        /// Identifier string returned to the base class; it matches the class name.
        /// </summary>
        protected override string Tag
        {
            get
            {

                return "GarteLixShotRemanReportRegistrationOperation";
            }
        }

        /// <summary>
        /// Fixed value 1 handed to the base class through this override.
        /// </summary>
        protected internal override int FunctionType
        {
            get
            {

                return 1;
            }
        }

        /// <summary>
        /// Uri joins this path by plain concatenation, so a server address that already ends in a
        /// slash would produce a double slash.
        /// </summary>
        protected override string EntryPoint
        {
            get
            {

                return "/Reman_Report_Registration";
            }
        }

        /// <summary>
        /// 30000 milliseconds, that is 30 seconds.
        /// </summary>
        protected internal override long TimeoutMillis
        {
            get
            {

                return 30000L;
            }
        }

        /// <summary>
        /// Read on each access, so a server address changed on the RestManager singleton after
        /// construction is still used.
        /// </summary>
        protected override string Uri
        {
            get
            {

                return RestManager.GetInstance().ServerAddress + EntryPoint;
            }
        }

        /// <summary>
        /// Immutable snapshot of the report header fields; the private constructor means one can
        /// only be obtained through Args.Builder.Build. Values the builder never set arrive as
        /// null, 0, false or the default DateTime, and the operation's constructor treats these as
        /// omitted for strings, dates and Number.
        /// </summary>
        public class Args
        {
            public readonly string ReportNo;
            public readonly string Model;
            public readonly string SerialNo;
            public readonly string PinVin;
            public readonly string ModelNm;
            public readonly double OperationTm;
            public readonly string Comment;
            public readonly DateTime ShipmentDt;
            public readonly DateTime AcceptedDate;
            public readonly string ReportType;
            public readonly string OrderNo;
            public readonly int ReturnType;
            public readonly int RemanCenter;
            public readonly string FactoryManageNo;
            public readonly string CoreProductCd;
            public readonly string FirNo;
            public readonly string RemanProductNo;
            public readonly string PartsNo;
            public readonly string AcceptedPartsNo;
            public readonly string PartsSerialNo;
            /// <summary>
            /// Decides whether AcceptanceType is written at all, so that 0 can still be sent on
            /// purpose; IsExteriorAbnormality pairs with ExteriorAbnormality the same way.
            /// </summary>
            public readonly bool IsAcceptanceType;
            public readonly int AcceptanceType;
            public readonly bool IsExteriorAbnormality;
            public readonly int ExteriorAbnormality;
            public readonly string ExchangeReason;
            public readonly int Number;
            public readonly string OriginalReportNo;
            public readonly DateTime DisassemblyDt;
            public readonly string DisassemblyType;
            public readonly string SalesOfficeNm;
            public readonly string InvoiceNo;
            public readonly int DisassemblyLocation;

            /// <summary>
            /// Copies each builder value into the readonly fields, so later changes to the builder
            /// do not affect an Args that was already built.
            /// </summary>
            private Args(Builder builder)
            {

                ReportNo = builder.ReportNo;
                Model = builder.Model;
                SerialNo = builder.SerialNo;
                PinVin = builder.PinVin;
                ModelNm = builder.ModelNm;
                OperationTm = builder.OperationTm;
                Comment = builder.Comment;
                ShipmentDt = builder.ShipmentDt;
                AcceptedDate = builder.AcceptedDate;
                ReportType = builder.ReportType;
                OrderNo = builder.OrderNo;
                ReturnType = builder.ReturnType;
                RemanCenter = builder.RemanCenter;
                FactoryManageNo = builder.FactoryManageNo;
                CoreProductCd = builder.CoreProductCd;
                FirNo = builder.FirNo;
                RemanProductNo = builder.RemanProductNo;
                PartsNo = builder.PartsNo;
                AcceptedPartsNo = builder.AcceptedPartsNo;
                PartsSerialNo = builder.PartsSerialNo;
                IsAcceptanceType = builder.IsAcceptanceType;
                AcceptanceType = builder.AcceptanceType;
                IsExteriorAbnormality = builder.IsExteriorAbnormality;
                ExteriorAbnormality = builder.ExteriorAbnormality;
                ExchangeReason = builder.ExchangeReason;
                Number = builder.Number;
                OriginalReportNo = builder.OriginalReportNo;
                DisassemblyDt = builder.DisassemblyDt;
                DisassemblyType = builder.DisassemblyType;
                SalesOfficeNm = builder.SalesOfficeNm;
                InvoiceNo = builder.InvoiceNo;
                DisassemblyLocation = builder.DisassemblyLocation;
            }

            /// <summary>
            /// Mutable collector for Args; its properties can be set directly or through the
            /// chaining Set methods, each of which returns the same builder.
            /// </summary>
            public class Builder
            {

                public string ReportNo { get; set; }
                public string Model { get; set; }
                public string SerialNo { get; set; }
                public string PinVin { get; set; }
                public string ModelNm { get; set; }
                public double OperationTm { get; set; }
                public string Comment { get; set; }
                public DateTime ShipmentDt { get; set; }
                public DateTime AcceptedDate { get; set; }
                public string ReportType { get; set; }
                public string OrderNo { get; set; }
                public int ReturnType { get; set; }
                public int RemanCenter { get; set; }
                public string FactoryManageNo { get; set; }
                public string CoreProductCd { get; set; }
                public string FirNo { get; set; }
                public string RemanProductNo { get; set; }
                public string PartsNo { get; set; }
                public string AcceptedPartsNo { get; set; }
                public string PartsSerialNo { get; set; }
                public bool IsAcceptanceType { get; set; }
                public int AcceptanceType { get; set; }
                public bool IsExteriorAbnormality { get; set; }
                public int ExteriorAbnormality { get; set; }
                public string ExchangeReason { get; set; }
                public int Number { get; set; }
                public string OriginalReportNo { get; set; }
                public DateTime DisassemblyDt { get; set; }
                public string DisassemblyType { get; set; }
                public string SalesOfficeNm { get; set; }
                public string InvoiceNo { get; set; }
                public int DisassemblyLocation { get; set; }

                public Builder SetReportNo(string reportNo)
                {
                    ReportNo = reportNo;
                    return this;
                }

                public Builder SetModel(string model)
                {
                    this.Model = model;
                    return this;
                }

                public Builder SetSerialNo(string serialNo)
                {
                    SerialNo = serialNo;
                    return this;
                }

                public Builder SetPinVin(string pinVin)
                {
                    PinVin = pinVin;
                    return this;
                }

                public Builder SetModelNm(string modelNm)
                {
                    ModelNm = modelNm;
                    return this;
                }

                public Builder SetOperationTm(double operationTm)
                {
                    OperationTm = operationTm;
                    return this;
                }

                public Builder SetComment(string comment)
                {
                    Comment = comment;
                    return this;
                }

                public Builder SetShipmentDt(DateTime shipmentDt)
                {
                    ShipmentDt = shipmentDt;
                    return this;
                }

                public Builder SetAcceptedDate(DateTime acceptedDate)
                {
                    AcceptedDate = acceptedDate;
                    return this;
                }

                public Builder SetReportType(string reportType)
                {
                    ReportType = reportType;
                    return this;
                }

                public Builder SetOrderNo(string orderNo)
                {
                    OrderNo = orderNo;
                    return this;
                }

                public Builder SetReturnType(int returnType)
                {
                    ReturnType = returnType;
                    return this;
                }

                public Builder SetRemanCenter(int remanCenter)
                {
                    RemanCenter = remanCenter;
                    return this;
                }

                public Builder SetFactoryManageNo(string factoryManageNo)
                {
                    FactoryManageNo = factoryManageNo;
                    return this;
                }

                public Builder SetCoreProductCd(string coreProductCd)
                {
                    CoreProductCd = coreProductCd;
                    return this;
                }

                public Builder SetFirNo(string firNo)
                {
                    FirNo = firNo;
                    return this;
                }

                public Builder SetRemanProductNo(string remanProductNo)
                {
                    RemanProductNo = remanProductNo;
                    return this;
                }

                public Builder SetPartsNo(string partsNo)
                {
                    PartsNo = partsNo;
                    return this;
                }

                public Builder SetAccepedPartsNo(string accepedPartsNo)
                {
                    AcceptedPartsNo = accepedPartsNo;
                    return this;
                }

                public Builder SetPartsSerialNo(string partsSerialNo)
                {
                    PartsSerialNo = partsSerialNo;
                    return this;
                }

                public Builder SetIsAcceptanceType(bool isAcceptanceType)
                {
                    IsAcceptanceType = isAcceptanceType;
                    return this;
                }

                public Builder SetAcceptanceType(int acceptanceType)
                {
                    AcceptanceType = acceptanceType;
                    return this;
                }

                public Builder SetIsExteriorAbnormality(bool isExteriorAbnormality)
                {
                    IsExteriorAbnormality = isExteriorAbnormality;
                    return this;
                }

                public Builder SetExteriorAbnormality(int exteriorAbnormality)
                {
                    ExteriorAbnormality = exteriorAbnormality;
                    return this;
                }

                public Builder SetExchangeReason(string exchangeReason)
                {
                    ExchangeReason = exchangeReason;
                    return this;
                }

                public Builder SetNumber(int number)
                {
                    Number = number;
                    return this;
                }

                public Builder SetOriginalReportNo(string originalReportNo)
                {
                    OriginalReportNo = originalReportNo;
                    return this;
                }

                public Builder SetDisassemblyDt(DateTime disassemblyDt)
                {
                    DisassemblyDt = disassemblyDt;
                    return this;
                }

                public Builder SetDisassemblyType(string disassemblyType)
                {
                    DisassemblyType = disassemblyType;
                    return this;
                }

                public Builder SetSalesOfficeNm(string salesOfficeNm)
                {
                    SalesOfficeNm = salesOfficeNm;
                    return this;
                }

                public Builder SetInvoiceNo(string invoiceNo)
                {
                    InvoiceNo = invoiceNo;
                    return this;
                }

                public Builder SetDisassemblyLocation(int disassemblyLocation)
                {
                    DisassemblyLocation = disassemblyLocation;
                    return this;
                }

                /// <summary>
                /// Each call creates a new Args from the current values, so one builder can produce
                /// several independent snapshots.
                /// </summary>
                public Args Build()
                {
                    return new Args(this);
                }

            }

        }

        /// <summary>
        /// One entry of PhotoList. OrderNo, StatusCd and DisplayFlg are doubles written unquoted on
        /// every entry, and the string fields other than CoreProductCd and FileId are dropped when
        /// empty.
        /// </summary>
        public class PhotoArgs
        {
            public readonly double OrderNo;
            public readonly string CoreProductCd;
            public readonly string CheckGroupCd;
            public readonly string CheckItemCd;
            public readonly string FileId;
            public readonly string ClassCd;
            public readonly string ImgNm;
            public readonly double StatusCd;
            public readonly string Comment;
            public readonly string CommentCd;
            public readonly double DisplayFlg;
            /// <summary>
            /// Copies the builder values into the readonly fields, as Args does.
            /// </summary>
            private PhotoArgs(Builder builder)
            {

                OrderNo = builder.OrderNo;
                CoreProductCd = builder.CoreProductCd;
                CheckGroupCd = builder.CheckGroupCd;
                CheckItemCd = builder.CheckItemCd;
                FileId = builder.FileId;
                ClassCd = builder.ClassCd;
                ImgNm = builder.ImgNm;
                StatusCd = builder.StatusCd;
                Comment = builder.Comment;
                CommentCd = builder.CommentCd;
                DisplayFlg = builder.DisplayFlg;

            }

            /// <summary>
            /// Same chaining pattern as Args.Builder.
            /// </summary>
            public class Builder
            {

                public double OrderNo { get; set; }
                public string CoreProductCd { get; set; }
                public string CheckGroupCd { get; set; }
                public string CheckItemCd { get; set; }
                public string FileId { get; set; }
                public string ClassCd { get; set; }
                public string ImgNm { get; set; }
                public double StatusCd { get; set; }
                public string Comment { get; set; }
                public string CommentCd { get; set; }
                public double DisplayFlg { get; set; }

                public Builder SetOrderNo(double orderNo)
                {
                    OrderNo = orderNo;
                    return this;
                }

                public Builder SetCoreProductCd(string coreProductCd)
                {
                    CoreProductCd = coreProductCd;
                    return this;
                }

                public Builder SetCheckGroupCd(string checkGroupCd)
                {
                    CheckGroupCd = checkGroupCd;
                    return this;
                }

                public Builder SetCheckItemCd(string checkItemCd)
                {
                    CheckItemCd = checkItemCd;
                    return this;
                }

                public Builder SetFileId(string fileId)
                {
                    FileId = fileId;
                    return this;
                }

                public Builder SetClassCd(string classCd)
                {
                    ClassCd = classCd;
                    return this;
                }

                public Builder SetImgNm(string imgNm)
                {
                    ImgNm = imgNm;
                    return this;
                }

                public Builder SetStatusCd(double statusCd)
                {
                    StatusCd = statusCd;
                    return this;
                }

                public Builder SetComment(string comment)
                {
                    Comment = comment;
                    return this;
                }

                public Builder SetCommentCd(string commentCd)
                {
                    CommentCd = commentCd;
                    return this;
                }

                public Builder SetDisplayFlg(double displayFlg)
                {
                    DisplayFlg = displayFlg;
                    return this;
                }

                public PhotoArgs Build()
                {
                    return new PhotoArgs(this);
                }

            }

        }

        /// <summary>
        /// One entry of AcceptanceResultList; whether it is sent depends on the filter in the
        /// operation's constructor, which also looks at the header's ExteriorAbnormality.
        /// </summary>
        public class AcceptanceResultsArgs
        {
            public readonly string CoreProductCd;
            public readonly string CheckGroupCd;
            public readonly string CheckItemCd;
            public readonly int StatusCd;
            public readonly string Comment;
            private AcceptanceResultsArgs(Builder builder)
            {

                CoreProductCd = builder.CoreProductCd;
                CheckGroupCd = builder.CheckGroupCd;
                CheckItemCd = builder.CheckItemCd;
                StatusCd = builder.StatusCd;
                Comment = builder.Comment;
            }

            /// <summary>
            /// Same chaining pattern as Args.Builder.
            /// </summary>
            public class Builder
            {
                public string CoreProductCd { get; set; }
                public string CheckGroupCd { get; set; }
                public string CheckItemCd { get; set; }
                public int StatusCd { get; set; }
                public string Comment { get; set; }

                public Builder SetCoreProductCd(string coreProductCd)
                {
                    CoreProductCd = coreProductCd;
                    return this;
                }

                public Builder SetCheckGroupCd(string checkGroupCd)
                {
                    CheckGroupCd = checkGroupCd;
                    return this;
                }

                public Builder SetCheckItemCd(string checkItemCd)
                {
                    CheckItemCd = checkItemCd;
                    return this;
                }

                public Builder SetStatusCd(int statusCd)
                {
                    StatusCd = statusCd;
                    return this;
                }

                public Builder SetComment(string comment)
                {
                    Comment = comment;
                    return this;
                }

                public AcceptanceResultsArgs Build()
                {
                    return new AcceptanceResultsArgs(this);
                }

            }

        }

        /// <summary>
        /// Concrete type for Newtonsoft deserialization of the reply; its Result and Value members
        /// come from RestResultValue.
        /// </summary>
        private class Result : RestResultValue<ResponseModelGarteLixShotRemanReportRegistration>
        {
        }

        /// <summary>
        /// Handlers return a Task so ParseJsonAsync can await them before it returns the parsed
        /// result.
        /// </summary>
        public delegate Task RegisteredAsync(long primaryKey, string reportId);
        /// <summary>
        /// Raised at most once per parse, and only on success. ParseJsonAsync clears it afterwards,
        /// so handlers must be attached again before any reuse.
        /// </summary>
        public event RegisteredAsync OnRegisteredAsync;

        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// Caller's key for the record being registered; passed back unchanged to
        /// OnRegisteredAsync.
        /// </summary>
        private readonly long _primaryKey;

        /// <summary>
        /// Holds the JSON body while the constructor builds it by hand. Each key-value pair is
        /// appended with a trailing comma, and the last comma of every object or array is removed
        /// before it is closed.
        /// </summary>
        private readonly StringBuilder StrBuilder
            = new StringBuilder();

        /// <summary>
        /// Fixed value 97 handed to the base class.
        /// </summary>
        protected internal override int OperationId
        {
            get
            {

                return 97;
            }
        }

        /// <summary>
        /// Serializes all arguments into the request body in one pass. Args must not be null. The
        /// photo and acceptance arrays may be null or empty, but their elements are dereferenced,
        /// so a null element throws.
        /// </summary>
        public GarteLixShotRemanReportRegistrationOperation(long primaryKey,
            Args args, PhotoArgs[] photoArgsList, AcceptanceResultsArgs[] acceptanceResultsArgsList)
        {

            _primaryKey = primaryKey;

            // The builder belongs to this instance, and it is cleared before this
            // body is written.
            StrBuilder.Length = 0;
            StrBuilder.Append("{");

            // Strings are sent only when neither null nor empty, escaped and quoted by
            // ToJsonString.
            if (!string.IsNullOrEmpty(args.ReportNo))
            {
                StrBuilder.Append("\"ReportNo\":" + ToJsonString(args.ReportNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.Model))
            {
                StrBuilder.Append("\"Model\":" + ToJsonString(args.Model) + ",");
            }

            if (!string.IsNullOrEmpty(args.SerialNo))
            {
                StrBuilder.Append("\"SerialNo\":" + ToJsonString(args.SerialNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.PinVin))
            {
                StrBuilder.Append("\"PinVin\":" + ToJsonString(args.PinVin) + ",");
            }

            if (!string.IsNullOrEmpty(args.ModelNm))
            {
                StrBuilder.Append("\"ModelNm\":" + ToJsonString(args.ModelNm) + ",");
            }

            // Always sent. The invariant culture keeps the decimal separator a dot, so 1.5 becomes
            // "OperationTm":1.5 whatever the device locale.
            StrBuilder.Append(string.Format(CultureInfo.InvariantCulture, "\"OperationTm\":{0},", args.OperationTm));

            if (!string.IsNullOrEmpty(args.Comment))
            {
                StrBuilder.Append("\"Comment\":" + ToJsonString(args.Comment) + ",");
            }

            // new DateTime() is 0001-01-01 00:00, the value of a date the builder never set. Only
            // other dates are sent, as quoted strings produced by the shared formatter.
            if (new DateTime() != args.ShipmentDt)
            {
                StrBuilder.Append("\"ShipmentDt\":\"" + GarteLix.Common.Util.DateTime2yyyyMMddAsString(args.ShipmentDt) + "\",");
            }

            if (new DateTime() != args.AcceptedDate)
            {
                // The key here is written as acceptedDate, with a lower-case first letter, unlike
                // the other keys.
                StrBuilder.Append("\"acceptedDate\":\"" + GarteLix.Common.Util.DateTime2yyyyMMddAsString(args.AcceptedDate) + "\",");
            }

            if (!string.IsNullOrEmpty(args.ReportType))
            {
                StrBuilder.Append("\"ReportType\":" + ToJsonString(args.ReportType) + ",");
            }
            if (!string.IsNullOrEmpty(args.OrderNo))
            {
                StrBuilder.Append("\"OrderNo\":" + ToJsonString(args.OrderNo) + ",");
            }

            // ReturnType and RemanCenter are always sent, even when they are 0.
            StrBuilder.Append(string.Format("\"ReturnType\":{0},", args.ReturnType));
            StrBuilder.Append(string.Format("\"RemanCenter\":{0},", args.RemanCenter));

            if (!string.IsNullOrEmpty(args.FactoryManageNo))
            {
                StrBuilder.Append("\"FactoryManageNo\":" + ToJsonString(args.FactoryManageNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.CoreProductCd))
            {
                StrBuilder.Append("\"CoreProductCd\":" + ToJsonString(args.CoreProductCd) + ",");
            }

            // FirNo is sent as a bare JSON number when the text parses as a decimal in the
            // invariant culture, and as a quoted string otherwise. For example, "1e3" parses
            // through NumberStyles.Float and is written as 1000, "12.50" keeps its scale and is
            // written as 12.50, and "A12" is written as "A12".
            if (!string.IsNullOrEmpty(args.FirNo))
            {
                decimal firNo;
                if (decimal.TryParse(args.FirNo, NumberStyles.Float, CultureInfo.InvariantCulture, out firNo))
                {
                    StrBuilder.Append("\"FirNo\":" + firNo.ToString(CultureInfo.InvariantCulture) + ",");
                }
                else
                {
                    StrBuilder.Append("\"FirNo\":" + ToJsonString(args.FirNo) + ",");
                }
            }

            if (!string.IsNullOrEmpty(args.RemanProductNo))
            {
                StrBuilder.Append("\"RemanProductNo\":" + ToJsonString(args.RemanProductNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.PartsNo))
            {
                StrBuilder.Append("\"PartsNo\":" + ToJsonString(args.PartsNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.AcceptedPartsNo))
            {
                StrBuilder.Append("\"AcceptedPartsNo\":" + ToJsonString(args.AcceptedPartsNo) + ",");
            }

            if (!string.IsNullOrEmpty(args.PartsSerialNo))
            {
                StrBuilder.Append("\"PartsSerialNo\":" + ToJsonString(args.PartsSerialNo) + ",");
            }

            // AcceptanceType is sent only when its flag is set; with the flag set, a value of 0 is
            // still written.
            if (args.IsAcceptanceType)
            {
                StrBuilder.Append(string.Format("\"AcceptanceType\":{0},", args.AcceptanceType));
            }

            // Same flag rule as AcceptanceType.
            if (args.IsExteriorAbnormality)
            {
                StrBuilder.Append(string.Format("\"ExteriorAbnormality\":{0},", args.ExteriorAbnormality));
            }

            if (!string.IsNullOrEmpty(args.ExchangeReason))
            {
                StrBuilder.Append("\"ExchangeReason\":" + ToJsonString(args.ExchangeReason) + ",");
            }

            // Only positive counts are sent; 0 and negative values are omitted.
            if (0 < args.Number)
            {
                StrBuilder.Append(string.Format("\"Number\":{0},", args.Number));
            }

            if (!string.IsNullOrEmpty(args.OriginalReportNo))
            {
                StrBuilder.Append("\"OriginalReportNo\":" + ToJsonString(args.OriginalReportNo) + ",");
            }

            // Same default-date rule as ShipmentDt.
            if (new DateTime() != args.DisassemblyDt)
            {
                StrBuilder.Append("\"DisassemblyDt\":\"" + GarteLix.Common.Util.DateTime2yyyyMMddAsString(args.DisassemblyDt) + "\",");
            }

            if (!string.IsNullOrEmpty(args.DisassemblyType))
            {
                StrBuilder.Append("\"DisassemblyType\":" + ToJsonString(args.DisassemblyType) + ",");
            }

            if (!string.IsNullOrEmpty(args.SalesOfficeNm))
            {
                StrBuilder.Append("\"SalesOfficeNm\":" + ToJsonString(args.SalesOfficeNm) + ",");
            }

            if (!string.IsNullOrEmpty(args.InvoiceNo))
            {
                StrBuilder.Append("\"InvoiceNo\":" + ToJsonString(args.InvoiceNo) + ",");
            }

            // Always sent. This and the other always-sent numbers end in a comma, so the builder
            // always ends in a comma when the lists below are reached, and the final trim removes
            // a comma rather than the opening brace.
            StrBuilder.Append(string.Format("\"DisassemblyLocation\":{0},", args.DisassemblyLocation));

            // PhotoList is left out entirely when the array is null or empty, instead of being
            // sent as an empty array.
            if (null != photoArgsList && 0 < photoArgsList.Length)
            {

                StrBuilder.Append("\"PhotoList\":[");

                foreach (var photoArgs in photoArgsList)
                {
                    StrBuilder.Append("{");

                    // OrderNo, CoreProductCd, FileId, StatusCd and DisplayFlg are written for
                    // every photo; a null CoreProductCd or FileId becomes an empty quoted string
                    // through ToJsonString.
                    StrBuilder.Append(string.Format("\"OrderNo\":{0},", photoArgs.OrderNo));

                    StrBuilder.Append("\"CoreProductCd\":" + ToJsonString(photoArgs.CoreProductCd) + ",");

                    // CheckGroupCd, ClassCd, ImgNm, Comment and CommentCd are optional for each
                    // photo.
                    if (!string.IsNullOrEmpty(photoArgs.CheckGroupCd))
                    {
                        StrBuilder.Append("\"CheckGroupCd\":" + ToJsonString(photoArgs.CheckGroupCd) + ",");
                    }
                    StrBuilder.Append("\"FileId\":" + ToJsonString(photoArgs.FileId) + ",");

                    if (!string.IsNullOrEmpty(photoArgs.ClassCd))
                    {
                        StrBuilder.Append("\"ClassCd\":" + ToJsonString(photoArgs.ClassCd) + ",");
                    }

                    if (!string.IsNullOrEmpty(photoArgs.ImgNm))
                    {
                        StrBuilder.Append("\"ImgNm\":" + ToJsonString(photoArgs.ImgNm) + ",");
                    }

                    StrBuilder.Append(string.Format("\"StatusCd\":{0},", photoArgs.StatusCd));

                    if (!string.IsNullOrEmpty(photoArgs.Comment))
                    {
                        StrBuilder.Append("\"Comment\":" + ToJsonString(photoArgs.Comment) + ",");
                    }

                    if (!string.IsNullOrEmpty(photoArgs.CommentCd))
                    {
                        StrBuilder.Append("\"CommentCd\":" + ToJsonString(photoArgs.CommentCd) + ",");
                    }

                    // DisplayFlg is always the last pair, so the removal below always drops its
                    // comma.
                    StrBuilder.Append(string.Format("\"DisplayFlg\":{0},", photoArgs.DisplayFlg));


                    // Replaces the trailing comma with the object's closing brace plus a separator
                    // for the next photo.
                    StrBuilder.Remove(StrBuilder.Length - 1, 1);
                    StrBuilder.Append("},");
                }

                // Drops the comma after the last photo; the array is non-empty here, so the
                // removed character is always a comma.
                StrBuilder.Remove(StrBuilder.Length - 1, 1);
                StrBuilder.Append("],");
            }


            // AcceptanceResultList is written whenever the array has elements, even if the filter
            // below lets none of them through.
            if (null != acceptanceResultsArgsList && 0 < acceptanceResultsArgsList.Length)
            {

                StrBuilder.Append("\"AcceptanceResultList\":[");

                foreach (var acceptanceResultsArgs in acceptanceResultsArgsList)
                {
                    // An entry is kept when the header's ExteriorAbnormality is non-zero; when it
                    // is 0, only entries whose CheckGroupCd equals "09" are kept. The test reads
                    // the number itself, not IsExteriorAbnormality, so it applies even when that
                    // number is not sent. For example, with ExteriorAbnormality 0 and groups "01"
                    // and "09", only the "09" entry is written.
                    if (0 != args.ExteriorAbnormality || string.Equals(acceptanceResultsArgs.CheckGroupCd, "09"))
                    {
                        StrBuilder.Append("{");

                        StrBuilder.Append("\"CoreProductCd\":" + ToJsonString(acceptanceResultsArgs.CoreProductCd) + ",");
                        StrBuilder.Append("\"CheckGroupCd\":" + ToJsonString(acceptanceResultsArgs.CheckGroupCd) + ",");
                        StrBuilder.Append("\"CheckItemCd\":" + ToJsonString(acceptanceResultsArgs.CheckItemCd) + ",");
                        StrBuilder.Append(string.Format("\"StatusCd\":{0},", acceptanceResultsArgs.StatusCd));

                        if (!string.IsNullOrEmpty(acceptanceResultsArgs.Comment))
                        {
                            StrBuilder.Append("\"Comment\":" + ToJsonString(acceptanceResultsArgs.Comment) + ",");
                        }

                        // StatusCd is written unconditionally, so there is always a comma here to
                        // replace with the closing brace.
                        StrBuilder.Remove(StrBuilder.Length - 1, 1);
                        StrBuilder.Append("},");
                    }
                }

                // If the filter dropped every entry, the last character is the opening bracket
                // rather than a comma, so the trim is conditional and the result is an empty
                // array: "AcceptanceResultList":[].
                if (',' == StrBuilder[StrBuilder.Length - 1])
                {
                    StrBuilder.Remove(StrBuilder.Length - 1, 1);
                }
                StrBuilder.Append("],");

            }

            // Replaces the comma after the last pair or list with the closing brace. With only the
            // always-sent fields at their defaults, the body is
            // {"OperationTm":0,"ReturnType":0,"RemanCenter":0,"DisassemblyLocation":0}.
            StrBuilder.Remove(StrBuilder.Length - 1, 1);
            StrBuilder.Append("}");

            // The body is fixed at construction, so later changes to the argument objects have no
            // effect on this request.
            Content = new StringContent(StrBuilder.ToString(), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// JsonConvert.ToString returns the value escaped and wrapped in double quotes, so quotes,
        /// backslashes and control characters in user text cannot break the body. Null is sent as
        /// "" instead of null.
        /// </summary>
        private static string ToJsonString(string value)
        {
            return JsonConvert.ToString(value ?? string.Empty);
        }

        /// <summary>
        /// The access token is read from RestManager when the header is requested, not when the
        /// operation is built.
        /// </summary>
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance()
                .AccessToken);
        }

        /// <summary>
        /// Deserializes the reply into Result, notifies subscribers only when Result is the string
        /// "0", and returns the parsed object either way.
        /// </summary>
        protected override async Task<object> ParseJsonAsync(string json)
        {

            Result res = JsonConvert.DeserializeObject<Result>(json);

            // Any other Result, including null, clears the handlers, so the null check below skips
            // the notification.
            if (!string.Equals(res.Result, "0"))
            {
                OnRegisteredAsync = null;
            }

            // If several handlers are attached, each one runs, but only the Task of the last one
            // is awaited, as with any multicast delegate that returns a value.
            if (null != OnRegisteredAsync)
            {
                // Value.ReportId is read only on success; the primary key is the one given to the
                // constructor.
                await OnRegisteredAsync(_primaryKey, res.Value.ReportId);
            }

            // Cleared after a success as well, so a repeated parse on the same instance does not
            // notify again.
            OnRegisteredAsync = null;

            return res;
        }

    }

}
