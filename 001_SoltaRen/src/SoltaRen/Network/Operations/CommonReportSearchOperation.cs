/*
 * Looks up a report header by up to three optional filters, which the constructor joins into a
 * query string. A key given by the caller travels with the operation. When the reply's code is
 * "0", that key is handed back with the parsed report to the OnDataLoadedAsync handlers, and both
 * handlers and key are then cleared. A fixed built-in reply can replace the server's reply when
 * UseDammyJson is true, which this class sets to false.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Network.Model;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SoltaRen.Network.Operations
{
    /// <summary>
    /// リマン検品報告書検索
    /// </summary>
    public class CommonReportSearchOperation : FENNETORestOperation
    {
        /// <summary>
        /// Used only when UseDammyJson is true. Its "result" is "0", so it passes the success check
        /// like a real reply.
        /// </summary>
        private const string DammyJson = "{\"result\":\"0\",\"value\":{\"reportNo\":\"1381\",\"model\":\"DFCA3\",\"serialNo\":\"502013\",\"pinVin\":\"HCMDFCA3L00502013\",\"modelNm\":\"ZX225USRLCK-6\",\"operationTm\":1018.0,\"orderNo\":\"1N48367001329\",\"factoryManageNo\":\"\",\"coreProductCd\":\"01\",\"partsNo\":\"9251874PU\",\"partsSerialNo\":\"\",\"number\":1,\"acceptedPartsNo\":\"9251874PU\"}}";

        /// <summary>
        /// The key is the one given to the constructor, passed back unchanged beside the report.
        /// </summary>
        public delegate Task DataLoadedAsync(ResponseModelCommonReportSearch value,string key);
        public event DataLoadedAsync OnDataLoadedAsync;

        /// <summary>
        /// リクエスト bind parameters
        /// </summary>
        string Parameters { get; }

        /// <summary>
        /// デバッグ用ログを表示フラグ
        /// </summary>
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// One buffer shared by every instance, cleared at the start of each constructor.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        /// <summary>
        /// レスポンスをダミーJSONから取る
        /// </summary>
        protected internal override bool UseDammyJson
        {
            // Returns false, so ParseJsonAsync parses the reply it receives.
            get
            {
                return false;
            }
        }

        protected override string Tag
        {
            get
            {
                return "CommonReportSearchOperation";
            }
        }

        protected override string EntryPoint
        {
            get
            {
                return "/Reman_ReportHeader_Search";
            }
        }

        protected override string Uri
        {
            get
            {
                return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters;
            }
        }

        protected internal override int OperationId
        {
            get
            {
                return 119;
            }
        }

        /// <summary>
        /// Set by the constructor, read by ParseJsonAsync, and set to null only after a successful
        /// parse.
        /// </summary>
        private string Key { get; set; }

        /// <summary>
        /// リマン検品報告書情報を取得
        /// </summary>
        /// <param name="args">リマン検品報告書情報引数</param>
        /// <param name="key"></param>
        public CommonReportSearchOperation(Args args,string key)
        {
            StrBuilder.Length = 0;

            Key = key;

            //報告書No
            var num = args.ReportId;
            // Each filter is added only when non-empty. Values go in without URL escaping.
            if (!string.IsNullOrEmpty(num))
            {
                StrBuilder.Append("?ReportNo=");
                StrBuilder.Append(num);
            }

            //報告書区分
            var type = args.ReportType;
            if (!string.IsNullOrEmpty(type))
            {
                // The first filter added opens the query with "?" and later ones join with "&";
                // whether the buffer is still empty decides which. Example: no report number, type
                // "2" and factory "F1" give "?ReportType=2&FactoryManageNo=F1".
                if (string.IsNullOrEmpty(StrBuilder.ToString()))
                {
                    StrBuilder.Append("?ReportType=");
                }
                else
                {
                    StrBuilder.Append("&ReportType=");
                }
                StrBuilder.Append(type);
            }

            //工場管理番号
            var factory = args.FactoryManageNo;
            if (!string.IsNullOrEmpty(factory))
            {
                if (string.IsNullOrEmpty(StrBuilder.ToString()))
                {
                    StrBuilder.Append("?FactoryManageNo=");
                }
                else
                {
                    StrBuilder.Append("&FactoryManageNo=");
                }
                StrBuilder.Append(factory);
            }

            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(Parameters);
            }

            // With every filter empty, Parameters is "" and the request goes to the bare entry
            // point.
            Parameters = StrBuilder.ToString();
        }

        /// <summary>
        /// ヘッダー設定
        /// </summary>
        /// <returns></returns>
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            // The swap happens before deserializing, so the fixed reply goes through the same
            // checks as a real one.
            if (UseDammyJson)
            {
                json = DammyJson;
            }

            var res = JsonConvert.DeserializeObject<Result>(json);
            // A code other than "0" drops the handlers uncalled but leaves Key as it was.
            if (!string.Equals(res.Result, "0"))
            {
                OnDataLoadedAsync = null;
                //処理エラー時はコールバックを使用しない（エラーメッセージの表示を通常どおりに行う）
                return res;
            }
            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("reportNo={0}", res.Value.ReportNo));
            }
            if (OnDataLoadedAsync != null)
            {
                // Passes one report object rather than a list, with the stored key.
                await OnDataLoadedAsync(res.Value,Key);
            }
            OnDataLoadedAsync = null;
            Key = null;
            return res;
        }

        public class Args
        {
            public readonly string ReportId;            //報告書No.
            public readonly string ReportType;          //報告書区分
            public readonly string FactoryManageNo;     //工場管理番号

            /// <summary>
            /// Private, so an Args comes only from Builder.Build, which copies the builder's three
            /// strings. Unset ones stay null, which the constructor treats like empty.
            /// </summary>
            private Args(Builder builder)
            {
                ReportId = builder.ReportId;
                ReportType = builder.ReportType;
                FactoryManageNo = builder.FactoryManageNo;
            }

            /// <summary>
            /// 生成クラス
            /// </summary>
            public class Builder
            {
                /// <summary>
                /// 報告書No.
                /// </summary>
                public string ReportId { get; private set; }

                /// <summary>
                /// 報告書区分
                /// </summary>
                public string ReportType { get; private set; }

                /// <summary>
                /// 工場管理番号
                /// </summary>
                public string FactoryManageNo { get; private set; }

                /// <summary>
                /// 報告書Noを返す
                /// </summary>
                /// <param name="reportId">報告書No</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetReportId(string reportId)
                {
                    // Each setter stores its value and returns the same builder for chaining.
                    ReportId = reportId;
                    return this;
                }

                /// <summary>
                /// 報告書区分を返す
                /// </summary>
                /// <param name="reportType">報告書区分</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetReportType(string reportType)
                {
                    ReportType = reportType;
                    return this;
                }

                /// <summary>
                /// 工場管理番号を返す
                /// </summary>
                /// <param name="factoryManageNo">工場管理番号</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetFactoryManageNo(string factoryManageNo)
                {
                    FactoryManageNo = factoryManageNo;
                    return this;
                }

                /// <summary>
                /// 生成
                /// </summary>
                /// <returns></returns>
                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        /// <summary>
        /// Binds RestResultValue to the report model for JsonConvert.
        /// </summary>
        private class Result : RestResultValue<ResponseModelCommonReportSearch>
        {
        }
    }
}
