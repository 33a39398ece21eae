/*
 * Registers one report of a parts removal and installation by sending a JSON body that the
 * constructor writes by hand from Args. It adds optional members only when set and always writes
 * the rest. ToJsonLiteral decides for several fields whether a value goes out as a bare number,
 * null or a quoted string. The caller's primaryKey is stored and, on a "0" result, passed back
 * through OnRegisteredAsync with the server's report id. The event is cleared after every parse.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using GarteLix.Common;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Network.Model;

namespace SoltaRen.Network.Operations
{
    public class RemanInstallPartsReportRegistrationOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;
        /// <summary>
        /// Shared by every instance. The constructor resets Length to 0 and then builds the whole
        /// body in it before turning it into Content.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();
        /// <summary>
        /// Returned unchanged to OnRegisteredAsync, so the handler can match the reply to the
        /// caller's own record.
        /// </summary>
        private readonly long _primaryKey;
        public class Args
        {
            public readonly string ReportNo;
            public readonly string Model;
            public readonly string SerialNo;
            public readonly string PinVin;
            public readonly string ModelNm;
            public readonly double OperationTm;
            public readonly string UnitCd;
            public readonly DateTime RemovalPartsDt;
            public readonly string RemovalPartsNo;
            public readonly string RemovalPartsSerialNo;
            public readonly DateTime InstallPartsDt;
            public readonly string InstallPartsNo;
            public readonly string InstallPartsSerialNo;
            public readonly string HistoryRegistrationFlg;

            /// <summary>
            /// Unlike the other builders here, its properties have public setters, so values can be
            /// set directly or through the chaining Set methods. Unset strings stay null,
            /// OperationTm stays 0 and dates stay default(DateTime).
            /// </summary>
            public class Builder
            {
                public string ReportNo { get; set; }
                public string Model { get; set; }
                public string SerialNo { get; set; }
                public string PinVin { get; set; }
                public string ModelNm { get; set; }
                public double OperationTm { get; set; }
                public string UnitCd { get; set; }
                public DateTime RemovalPartsDt { get; set; }
                public string RemovalPartsNo { get; set; }
                public string RemovalPartsSerialNo { get; set; }
                public DateTime InstallPartsDt { get; set; }
                public string InstallPartsNo { get; set; }
                public string InstallPartsSerialNo { get; set; }
                public string HistoryRegistrationFlg { get; set; }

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
                public Builder SetUnitCd(string unitCd)
                {
                    UnitCd = unitCd;
                    return this;
                }
                public Builder SetRemovalPartsDt(DateTime removalPartsDt)
                {
                    RemovalPartsDt = removalPartsDt;
                    return this;
                }
                public Builder SetRemovalPartsNo(string removalPartsNo)
                {
                    RemovalPartsNo = removalPartsNo;
                    return this;
                }
                public Builder SetRemovalPartsSerialNo(string removalPartsSerialNo)
                {
                    RemovalPartsSerialNo = removalPartsSerialNo;
                    return this;
                }
                public Builder SetInstallPartsDt(DateTime installPartsDt)
                {
                    InstallPartsDt = installPartsDt;
                    return this;
                }
                public Builder SetInstallPartsNo(string installPartsNo)
                {
                    InstallPartsNo = installPartsNo;
                    return this;
                }
                public Builder SetInstallPartsSerialNo(string installPartsSerialNo)
                {
                    InstallPartsSerialNo = installPartsSerialNo;
                    return this;
                }
                public Builder SetHistoryRegistrationFlg(string historyRegistrationFlg)
                {
                    HistoryRegistrationFlg = historyRegistrationFlg;
                    return this;
                }
                public Args Build() { return new Args(this); }
            }
            private Args(Builder builder)
            {
                ReportNo = builder.ReportNo;
                Model    = builder.Model;
                SerialNo = builder.SerialNo;
                PinVin = builder.PinVin;
                ModelNm = builder.ModelNm;
                OperationTm = builder.OperationTm;
                UnitCd = builder.UnitCd;
                RemovalPartsDt = builder.RemovalPartsDt;
                RemovalPartsNo = builder.RemovalPartsNo;
                RemovalPartsSerialNo = builder.RemovalPartsSerialNo;
                InstallPartsDt = builder.InstallPartsDt;
                InstallPartsNo = builder.InstallPartsNo;
                InstallPartsSerialNo = builder.InstallPartsSerialNo;
                HistoryRegistrationFlg = builder.HistoryRegistrationFlg;
            }
        }
        /// <summary>
        /// Result holds the server's result code, and Value supplies the ReportId given to the
        /// handler.
        /// </summary>
        private class Result : RestResultValue<ResponseModelRemanInstallPartsReportRegistration>
        {
        }
        /// <summary>
        /// Receives the primaryKey given to the constructor and the report id from the reply.
        /// </summary>
        public delegate Task RegisteredAsync(long primaryKey, string reportId);

        public event RegisteredAsync OnRegisteredAsync;

        protected override          string Tag                      { get { return "RemanInstallPartsReportRegistrationOperation"; } }
        protected internal override int    FunctionType             { get { return (int) FunctionTypeEditKind.Growth; } }

        protected override string EntryPoint { get { return "/Reman_Install_Parts_Report_Registration"; } }

        /// <summary>
        /// 30 * 1000 milliseconds, thirty seconds.
        /// </summary>
        protected internal override long   TimeoutMillis { get { return 30 * 1000; } }
        /// <summary>
        /// No query string: every value travels in the JSON body built by the constructor.
        /// </summary>
        protected override          string Uri           { get { return RestManager.GetInstance().ServerAddress + EntryPoint; } }

        protected internal override int OperationId { get { return (int) HttpRequestId.RemanInstallPartsReportRegistration; } }

        /// <summary>
        /// Builds the body in a fixed key order, with every member followed by a comma, and removes
        /// the final comma before closing the brace.
        /// </summary>
        public RemanInstallPartsReportRegistrationOperation(long primaryKey, Args args)
        {
            _primaryKey = primaryKey;

            StrBuilder.Length = 0;
            StrBuilder.Append("{");
            // ReportNo, Model, SerialNo, PinVin, ModelNm and HistoryRegistrationFlg are omitted
            // when null or empty. When present, JsonConvert.ToString quotes and escapes them.
            if (!string.IsNullOrEmpty(args.ReportNo))
                StrBuilder.Append("\"ReportNo\":" + JsonConvert.ToString(args.ReportNo) + ",");
            if (!string.IsNullOrEmpty(args.Model))
                StrBuilder.Append("\"Model\":" + JsonConvert.ToString(args.Model) + ",");
            if (!string.IsNullOrEmpty(args.SerialNo))
                StrBuilder.Append("\"SerialNo\":" + JsonConvert.ToString(args.SerialNo) + ",");
            if (!string.IsNullOrEmpty(args.PinVin))
                StrBuilder.Append("\"PinVin\":" + JsonConvert.ToString(args.PinVin) + ",");
            if (!string.IsNullOrEmpty(args.ModelNm))
                StrBuilder.Append("\"ModelNm\":" + JsonConvert.ToString(args.ModelNm) + ",");
            // Always written, as a bare number formatted with the invariant culture so the decimal
            // mark is a dot in any locale: 1234.5 gives "OperationTm":1234.5,.
            StrBuilder.Append(FormattableString.Invariant($"\"OperationTm\":{args.OperationTm},"));
            // Always written, even when null; ToJsonLiteral turns null into a JSON null.
            StrBuilder.Append("\"UnitCd\":" + ToJsonLiteral(args.UnitCd) + ",");
            // A date equal to default(DateTime) counts as unset and is left out. Any other date is
            // converted by Util.DateTime2yyyyMMddAsString and wrapped in quotes.
            if (default(DateTime) != args.RemovalPartsDt)
                StrBuilder.Append("\"RemovalPartsDt\":\"" + Util.DateTime2yyyyMMddAsString(args.RemovalPartsDt) + "\",");
            // The removal and installation part numbers and serials are always sent, each passed
            // through ToJsonLiteral.
            StrBuilder.Append("\"RemovalPartsNo\":" + ToJsonLiteral(args.RemovalPartsNo) + ",");
            StrBuilder.Append("\"RemovalPartsSerialNo\":" + ToJsonLiteral(args.RemovalPartsSerialNo) + ",");
            if (default(DateTime) != args.InstallPartsDt)
                StrBuilder.Append("\"InstallPartsDt\":\"" + Util.DateTime2yyyyMMddAsString(args.InstallPartsDt) + "\",");
            StrBuilder.Append("\"InstallPartsNo\":" + ToJsonLiteral(args.InstallPartsNo) + ",");
            StrBuilder.Append("\"InstallPartsSerialNo\":" + ToJsonLiteral(args.InstallPartsSerialNo) + ",");
            if (!string.IsNullOrEmpty(args.HistoryRegistrationFlg))
                StrBuilder.Append("\"HistoryRegistrationFlg\":" + JsonConvert.ToString(args.HistoryRegistrationFlg) + ",");
            // OperationTm is always appended, so the last character here is always a comma, never
            // the opening brace. Removing it leaves valid JSON such as
            // {"OperationTm":0,"UnitCd":null,...}.
            StrBuilder.Remove(StrBuilder.Length - 1, 1);
            StrBuilder.Append("}");

            // Sent as a UTF-8 body with the application/json media type.
            Content = new System.Net.Http.StringContent(StrBuilder.ToString(), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Turns text into a JSON token. Null or the text "null" gives the null literal. " 12"
        /// parses as a double but fails the pattern because of the space, so it is quoted. "1e400"
        /// overflows and is quoted. Text that is already a quoted JSON string is decoded and
        /// re-encoded, so "\"abc\"" stays "\"abc\"" instead of gaining a second layer of quotes.
        /// Anything else, such as abc, becomes "abc".
        /// </summary>
        private static string ToJsonLiteral(string value)
        {
            if (value == null || value == "null")
                return "null";
            double number;
            // Numeric text that is already a valid finite JSON number is emitted as-is; a code
            // like "007" stays a string.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && !double.IsInfinity(number)
                && Regex.IsMatch(value, @"^-?(0|[1-9][0-9]*)(\.[0-9]+)?([eE][+-]?[0-9]+)?\z"))
                return value;
            // Only text that starts and ends with a double quote is tried as an existing JSON
            // string literal.
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                // Text that looks quoted but is not a valid JSON string, such as "a"b", throws
                // JsonException. That exception is swallowed, and the whole value falls through to
                // be quoted as is.
                try
                {
                    // DateParseHandling.None keeps date-like text as the original characters
                    // instead of reading it as a DateTime and re-formatting it.
                    string text = JsonConvert.DeserializeObject<string>(value, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                    if (text != null)
                        return JsonConvert.ToString(text);
                }
                catch (JsonException)
                {
                }
            }
            // Quotes and escapes the value as a JSON string.
            return JsonConvert.ToString(value);
        }
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            // The bearer token is read from the RestManager singleton on each call.
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            Result res = JsonConvert.DeserializeObject<Result>(json);
            // Unlike the search operations, a failure does not return early. Clearing the event
            // makes the next block skip the handler, and the reply is still returned.
            if (!string.Equals(res.Result, "0"))
            {
                OnRegisteredAsync = null;
            }

            if (OnRegisteredAsync != null)
            {
                // Handlers get the stored primary key together with the report id from the reply's
                // Value.
                await OnRegisteredAsync(_primaryKey, res.Value.ReportId);
            }
            OnRegisteredAsync = null;
            return res;
        }
    }
}
