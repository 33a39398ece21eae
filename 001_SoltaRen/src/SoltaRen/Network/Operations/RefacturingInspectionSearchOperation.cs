/*
 * Fetches acceptance-inspection check data, with a query string built once in the constructor from
 * Args. A caller fills Args through Args.Builder, constructs the operation, and subscribes to
 * OnDataLoadedAsync. The overrides supply the address, a two-minute timeout and a bearer header.
 * ParseJsonAsync deserializes the reply and passes its Value to the handlers only for result code
 * "0". It clears the event in both cases, so each subscription serves one parse.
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
    public class RefacturingInspectionSearchOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;
        /// <summary>
        /// Sample reply in the expected shape: result "0", then a value holding hitCount and a
        /// nested list of core products, each with check groups and their check items.
        /// ParseJsonAsync swaps it in only while UseDammyJson is true, which this class returns as
        /// false.
        /// </summary>
        private const  string DammyJson =
@"{""result"": ""0"",""value"": {""hitCount"": ""1"",""acceptanceInspectionList"": [{""coreProductCd"": ""01"",""coreProductNm"": ""シリンダ"",""checkGroupList"": [{""checkGroupCd"": ""00"",""checkGroupNm"": ""分解済み品"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""ヘッド部品""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""拠点調査品""}]},{""checkGroupCd"": ""01"",""checkGroupNm"": ""改造・修理品"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""非純正部品""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""リロッド・リチューブ跡""} ,{""checkItemCd"": ""02"",""checkItemNm"": ""ブランケット等溶接跡""} ,{""checkItemCd"": ""03"",""checkItemNm"": ""その他改造""}]},{""checkGroupCd"": ""02"",""checkGroupNm"": ""チュープ破損品"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""アイ破損""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""クラック【ピンホール】""} ,{""checkItemCd"": ""02"",""checkItemNm"": ""深さ1.0mm以上の傷""} ,{""checkItemCd"": ""03"",""checkItemNm"": ""重度の錆""}]},{""checkGroupCd"": ""03"",""checkGroupNm"": ""ロッド破損品"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""アイ破損""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""クラック""} ,{""checkItemCd"": ""02"",""checkItemNm"": ""折損・曲り""} ,{""checkItemCd"": ""03"",""checkItemNm"": ""ロッド飛出し・齧り""} ,{""checkItemCd"": ""04"",""checkItemNm"": ""重度の傷""}]},{""checkGroupCd"": ""04"",""checkGroupNm"": ""その他NG"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""コンクリ""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""ヘッドボルト折損""} ,{""checkItemCd"": ""99"",""checkItemNm"": ""その他""}]}]},{""coreProductCd"": ""02"",""coreProductNm"": ""ポンプ"",""checkGroupList"": [{""checkGroupCd"": ""00"",""checkGroupNm"": ""ポンプ01"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""pomp00""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""pomp01""}]},{""checkGroupCd"": ""01"",""checkGroupNm"": ""ポンプ02"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""pomp02""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""pomp03""}]},{""checkGroupCd"": ""02"",""checkGroupNm"": ""ポンプ03"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""pomp04""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""pomp05""} ,{""checkItemCd"": ""99"",""checkItemNm"": ""pompその他""}]}]},{""coreProductCd"": ""03"",""coreProductNm"": ""センタージョイント"",""checkGroupList"": [{""checkGroupCd"": ""00"",""checkGroupNm"": ""センタージョイント01"",""checkItemList"": [{""checkItemCd"": ""00"",""checkItemNm"": ""center00""} ,{""checkItemCd"": ""01"",""checkItemNm"": ""center01""} ,{""checkItemCd"": ""99"",""checkItemNm"": ""centerその他""}]}]},{""coreProductCd"": ""04"",""coreProductNm"": ""エンジン"",""checkGroupList"": [{""checkGroupCd"": ""00"",""checkGroupNm"": ""エンジン01"",""checkItemList"":[{""checkItemCd"": ""00"",""checkItemNm"": ""engine00""} ,{""checkItemCd"": ""99"",""checkItemNm"": ""enjineその他""}]}]}]}}";
        /// <summary>
        /// One builder shared by every instance of this class. The constructor sets Length to 0
        /// before appending, so text left from an earlier construction never reaches the new query
        /// string.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();
        /// <summary>
        /// Immutable query values. The private constructor means they can only come from
        /// Builder.Build, which copies whatever was set: null for an unset LanguageId and 0 for
        /// unset numbers.
        /// </summary>
        public class Args
        {
            public readonly string LanguageId;
            public readonly int MaxNum;
            public readonly int Start;
            public class Builder
            {
                public string LanguageId { get; private set; }
                public int MaxNum { get; private set; }
                public int Start { get; private set; }
                public Builder SetLanguageId(string languageId) { LanguageId = languageId; return this; }
                public Builder SetMaxNum(int maxNum) { MaxNum = maxNum; return this; }
                public Builder SetStart(int start) { Start = start; return this; }
                public Args Build() { return new Args(this); }
            }
            private Args(Builder builder)
            {
                LanguageId = builder.LanguageId;
                MaxNum = builder.MaxNum;
                Start  = builder.Start;
            }
        }
        /// <summary>
        /// Deserialization target: Result holds the server's result code and Value the inspection
        /// data handed to subscribers.
        /// </summary>
        private class Result : RestResultValue<ResponseModelReInspectionSearch>
        {
        }
        public delegate Task DataLoadedAsync(ResponseModelReInspectionSearch value);

        public event DataLoadedAsync OnDataLoadedAsync;

        protected override string Tag        { get { return "RefacturingInspectionSearchOperation"; } }
        protected internal override bool UseDammyJson { get { return false; } }

        protected override string EntryPoint { get { return "/Reman_AcceptanceInspection_Search"; } }

        /// <summary>
        /// 120 * 1000 = 120 000 milliseconds, two minutes.
        /// </summary>
        protected internal override long   TimeoutMillis { get { return 120 * 1000; } }
        /// <summary>
        /// Joined with no separators beyond those already in the strings, e.g. the address followed
        /// by "/Reman_AcceptanceInspection_Search?Lmt=50&amp;langId=en".
        /// </summary>
        protected override          string Uri           { get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; } }

        private string Parameters { get; }

        protected internal override int OperationId { get { return (int) HttpRequestId.ReInspectionSearch; } }

        public RefacturingInspectionSearchOperation(Args args)
        {
            StrBuilder.Length = 0;
            StrBuilder.Append("?Lmt=");
            StrBuilder.Append(args.MaxNum);
            // Start is sent only when positive; 0 or a negative value omits it. With MaxNum 50,
            // Start 10 and LanguageId "en" the result is "?Lmt=50&Start=10&langId=en"; with Start
            // 0 it is "?Lmt=50&langId=en".
            if (0 < args.Start)
            {
                StrBuilder.Append("&Start=");
                StrBuilder.Append(args.Start);
            }
            StrBuilder.Append("&langId=");
            // A null LanguageId appends nothing, leaving "&langId=" with an empty value.
            StrBuilder.Append(args.LanguageId);
            Parameters = StrBuilder.ToString();
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            // The token is read from the RestManager singleton on each call, not captured at
            // construction.
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            if (UseDammyJson)
            {
                json = DammyJson;
            }

            Result res = JsonConvert.DeserializeObject<Result>(json);
            // string.Equals also returns false for a null result code, so a reply without one is
            // treated as a failure.
            if (!string.Equals(res.Result, "0"))
            {
                // On failure the handlers are dropped without being called, and the deserialized
                // reply is still returned to the caller.
                OnDataLoadedAsync = null;
                return res;
            }


            if (OnDataLoadedAsync != null)
            {
                await OnDataLoadedAsync(res.Value);
            }
            OnDataLoadedAsync = null;
            return res;
        }
    }
}
