/*
 * Fetches the class tree for reman parts in one language, with the query fixed at construction
 * from Args.LanguageId. A caller builds Args through Args.Builder, constructs the operation, and
 * subscribes to OnDataLoadedAsync. ParseJsonAsync deserializes the reply and awaits the handlers
 * with its Value only when the result code is "0". It then clears the event either way.
 */
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Network.Model;

namespace SoltaRen.Network.Operations
{
    public class RemanClassSearchOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;
        /// <summary>
        /// Sample reply with result "0" and a list of core products, each holding large classes and
        /// their middle classes with required, freeComment and sort values. It is used only while
        /// UseDammyJson is true, which this class returns as false.
        /// </summary>
        private const  string DammyJson =
@"{""result"": ""0"",""value"": {""coreProductList"": [{""coreProductCd"": ""16"",""coreProductNm"": ""シリンダ"",""coreProductSimpleCd"": ""01"",""largeClassList"": [{""largeClassCd"": ""001"",""largeClassNm"": ""全体外観"",""middleClassList"": [{""classSerial"": ""16001001"",""middleClassCd"": ""001"",""middleClassNm"": ""(必須) 全体"",""required"": ""1"",""freeComment"": ""0"",""sort"": 1},{""classSerial"": ""16001053"",""middleClassCd"": ""053"",""middleClassNm"": ""(推奨) 刻印"",""required"": ""0"",""freeComment"": ""0"",""sort"": 3},{""classSerial"": ""16001999"",""middleClassCd"": ""999"",""middleClassNm"": ""その他"",""required"": ""0"",""freeComment"": ""1"",""sort"": 9}]},{""largeClassCd"": ""002"",""largeClassNm"": ""銘板"",""middleClassList"": [{""classSerial"": ""16002001"",""middleClassCd"": ""001"",""middleClassNm"": ""(必須) 全体"",""required"": ""1"",""freeComment"": ""0"",""sort"": 2}]}]},{""coreProductCd"": ""17"",""coreProductNm"": ""ストラットシリンダ"",""coreProductSimpleCd"": ""01"",""largeClassList"": [{""largeClassCd"": ""001"",""largeClassNm"": ""全体外観"",""middleClassList"": [{""classSerial"": ""17001001"",""middleClassCd"": ""001"",""middleClassNm"": ""(必須) 全体"",""required"": ""1"",""freeComment"": ""0"",""sort"": 2}]}]},{""coreProductCd"": ""03"",""coreProductNm"": ""センタージョイント"",""coreProductSimpleCd"": ""03"",""largeClassList"": [{""largeClassCd"": ""001"",""largeClassNm"": ""全体外観"",""middleClassList"": [{""classSerial"": ""03001001"",""middleClassCd"": ""001"",""middleClassNm"": ""(必須) 全体"",""required"": ""1"",""freeComment"": ""0"",""sort"": 1}]}]}]}}";
        /// <summary>
        /// Shared by every instance; its Length is reset to 0 at the start of the constructor so no
        /// earlier query text remains.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();
        public class Args
        {
            public readonly string LanguageId;

            public class Builder
            {
                public Builder SetLanguageId(string languageId) { LanguageId = languageId; return this; }

                public string LanguageId { get; private set; }
                public Args Build()      { return new Args(this); }
            }
            /// <summary>
            /// Copies the builder's value; an unset LanguageId stays null.
            /// </summary>
            private Args(Builder builder)
            {
                LanguageId = builder.LanguageId;
            }
        }
        /// <summary>
        /// Result carries the server's result code, and Value is the part data passed to
        /// subscribers.
        /// </summary>
        private class Result : RestResultValue<ResponseModelRemanPartSearch>
        {
        }

        public delegate Task DataLoadedAsync(ResponseModelRemanPartSearch value);

        public event DataLoadedAsync OnDataLoadedAsync;
        
        protected override string Tag        { get { return "RemanClassSearchOperation"; } }
        protected internal override bool UseDammyJson { get { return false; } }

        protected override string EntryPoint { get { return "/Reman_Class_Search"; } }

        /// <summary>
        /// 120 * 1000 milliseconds, two minutes.
        /// </summary>
        protected internal override long   TimeoutMillis { get { return 120 * 1000; } }
        /// <summary>
        /// For LanguageId "ja" this is the server address plus "/Reman_Class_Search?langId=ja"; a
        /// null LanguageId leaves "?langId=" empty.
        /// </summary>
        protected override          string Uri           { get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; } }

        private string Parameters { get; }

        protected internal override int OperationId { get { return (int) HttpRequestId.RemanClassSearch; } }

        public RemanClassSearchOperation(Args args)
        {
            StrBuilder.Length = 0;
            StrBuilder.Append("?langId=");
            StrBuilder.Append(args.LanguageId);
            Parameters = StrBuilder.ToString();
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            if (UseDammyJson)
            {
                json = DammyJson;
            }

            Result res = JsonConvert.DeserializeObject<Result>(json);
            // A null or non-"0" result code counts as failure and skips the handlers.
            if (!string.Equals(res.Result, "0"))
            {
                // Cleared before returning, so handlers never run for a failed reply and are not
                // reused.
                OnDataLoadedAsync = null;
                return res;
            }

            if (OnDataLoadedAsync != null)
            {
                await OnDataLoadedAsync(res.Value);
            }
            // Also cleared after success, so each subscription fires for one parse at most.
            OnDataLoadedAsync = null;
            return res;
        }
    }
}
