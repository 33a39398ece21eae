/*
 * Requests the help manual for a language from the main server, tagged with the app code held by
 * RestManager, and passes the whole response model to a subscriber. The constructor fixes the
 * query string and Uri appends it to the server address. ParseJsonAsync raises OnDataLoadedAsync
 * once when Result is "0", and detaches the handler on every path.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.CommonHelpManualDownloadOperation;

namespace SoltaRen.Network.Operations
{
    public class CommonHelpManualDownloadOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// Shared by every instance and cleared at the start of each constructor before reuse.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        public class Args
        {
            public readonly string LangId;

            private Args(Builder builder)
            {
                this.LangId = builder.LangId;
            }

            public class Builder
            {
                public string LangId { get; private set; }

                public Builder SetLangId(string langId)
                {
                    this.LangId = langId;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : RestResultValue<ResponseModelCommonHelpManualDownload> { }

        public delegate Task DataLoadedAsync(ResponseModelCommonHelpManualDownload elements);

        protected override string Tag
        {
            get { return nameof(CommonHelpManualDownloadOperation); }
        }

        protected override string EntryPoint
        {
            get { return "/Common_HelpManual_Download"; }
        }

        protected override string Uri
        {
            get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; }
        }

        protected override internal int OperationId
        {
            get { return 6; }
        }
        
        public event DataLoadedAsync OnDataLoadedAsync;

        private string Parameters { get; }

        public CommonHelpManualDownloadOperation(Args args)
        {
            StrBuilder.Length = 0;

            StrBuilder.Append("?AppCode=");
            // AppCode is read from RestManager when the operation is constructed, so a later
            // change does not affect this instance. Neither value is escaped. With LangId "en" the
            // query is ?AppCode=<app code>&LangId=en.
            StrBuilder.Append(RestManager.GetInstance().AppCode);

            StrBuilder.Append("&LangId=");
            StrBuilder.Append(args.LangId);

            this.Parameters = StrBuilder.ToString();
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", GarteLix.Network.RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            var res = JsonConvert.DeserializeObject<Result>(json);

            if (!string.Equals(res.Result, "0"))
            {
                // A non-"0" Result returns early with the handler detached and not called.
                this.OnDataLoadedAsync = null;

                return res;
            }

            if (this.OnDataLoadedAsync != null)
            {
                // Unlike the machine searches, the subscriber receives the entire Value rather
                // than a list inside it.
                await this.OnDataLoadedAsync.Invoke(res.Value);
            }

            this.OnDataLoadedAsync = null;
            return res;
        }
    }
}
