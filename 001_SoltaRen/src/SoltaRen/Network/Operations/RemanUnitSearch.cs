/*
 * Fetches the unit list for one model in one language, using a query of Model and langId fixed at
 * construction. A caller builds Args through Args.Builder, constructs the operation, and
 * subscribes to OnDataLoadedAsync. ParseJsonAsync passes the reply's UnitList to the handlers only
 * when the result code is "0", then clears the event in all cases. TimeoutMillis is not overridden
 * here.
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
    public class RemanUnitSearch : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;
        /// <summary>
        /// Sample reply with result "0" and a unitList of two unit code and name pairs. It is used
        /// only while UseDammyJson is true, which this class returns as false.
        /// </summary>
        private const  string DammyJson = @"{""result"": ""0"",""value"": {""unitList"": [{""unitCd"": ""01"",""unitNm"": ""前方""},{""unitCd"": ""02"",""unitNm"": ""後方""}]}}";
        /// <summary>
        /// Shared by every instance; the constructor resets its Length to 0 before appending, so
        /// earlier query text never leaks into a new one.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();
        public class Args
        {
            public readonly string Model;
            public readonly string LanguageId;

            public class Builder
            {
                public string Model { get; private set; }
                public string LanguageId { get; private set; }

                public Builder SetModel(string model)
                {
                    this.Model = model;
                    return this;
                }
                public Builder SetLanguageId(string languageId) { LanguageId = languageId; return this; }

                public Args Build() { return new Args(this); }
            }
            private Args(Builder builder)
            {
                Model = builder.Model;
                LanguageId = builder.LanguageId;
            }
        }
        private class Result : RestResultValue<ResponseModelRemanUnitSearch>
        {
        }

        /// <summary>
        /// Handlers receive the unit rows as an IList; the array from the reply is passed directly,
        /// since arrays implement IList&lt;T&gt;.
        /// </summary>
        public delegate Task DataLoadedAsync(System.Collections.Generic.IList<ResponseModelRemanUnitSearch.Data> elements);

        public event DataLoadedAsync OnDataLoadedAsync;

        protected override          string Tag        { get { return "RemanUnitSearch"; } }
        protected internal override bool   UseDammyJson { get { return false; } }

        protected override string EntryPoint { get { return "/Reman_Unit_Search"; } }

        /// <summary>
        /// For Model "X1" and LanguageId "en" this is the server address plus
        /// "/Reman_Unit_Search?Model=X1&amp;langId=en".
        /// </summary>
        protected override          string Uri           { get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; } }

        private string Parameters { get; }

        protected internal override int OperationId { get { return (int) HttpRequestId.RemanUnitSearch; } }

        /// <summary>
        /// Values are appended as given. A null Model or LanguageId appends nothing and leaves that
        /// parameter empty, e.g. "?Model=&amp;langId=en".
        /// </summary>
        public RemanUnitSearch(Args args)
        {
            StrBuilder.Length = 0;
            StrBuilder.Append("?Model=");
            StrBuilder.Append(args.Model);
            StrBuilder.Append("&langId=");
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
            // A null or non-"0" result code drops the handlers without calling them.
            if (!string.Equals(res.Result, "0"))
            {
                OnDataLoadedAsync = null;
                return res;
            }

            if (OnDataLoadedAsync != null)
            {
                // If the reply has no unitList, this is null and the handler receives null.
                ResponseModelRemanUnitSearch.Data[] elements = res.Value.UnitList;
                await OnDataLoadedAsync(elements);
            }
            // Cleared after every parse, so handlers run at most once per subscription.
            OnDataLoadedAsync = null;
            return res;
        }
    }
}
