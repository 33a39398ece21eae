/*
 * Fetches a page of held machines from the main server, optionally narrowed by company code and
 * office, and passes the returned machine list to a subscriber. The constructor writes the query
 * string into Parameters using a StringBuilder shared by all instances, and Uri appends it to the
 * server address on each read. ParseJsonAsync treats a Result of "0" as success and raises
 * OnDataLoadedAsync once with Value.Machines. It detaches the handler on every path.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.CommonHeldMachineAllSearchOperation;

namespace SoltaRen.Network.Operations
{
    public class CommonHeldMachineAllSearchOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// One builder serves every instance of this class. Each constructor resets it to empty
        /// first and copies its text out with ToString, so an instance's Parameters never changes
        /// when a later instance reuses the builder.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        public class Args
        {
            public readonly int Limit;
            public readonly int Start;

            public readonly string CompanyCode;
            public readonly string MyOffice;

            private Args(Builder builder)
            {
                this.Limit = builder.Limit;
                this.Start = builder.Start;
                this.CompanyCode = builder.CompanyCode;
                this.MyOffice = builder.MyOffice;
            }

            public class Builder
            {
                public int Limit { get; private set; }
                public int Start { get; private set; }

                public string CompanyCode { get; private set; }
                public string MyOffice { get; private set; }

                public Builder SetLimit(int limit)
                {
                    this.Limit = limit;

                    return this;
                }

                public Builder SetStart(int start)
                {
                    this.Start = start;

                    return this;
                }

                public Builder SetCompanyCode(string companyCode)
                {
                    this.CompanyCode = companyCode;

                    return this;
                }

                public Builder SetMyOffice(string myOffice)
                {
                    this.MyOffice = myOffice;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : RestResultValue<ResponseModelCommonHeldMachineSearch> { }

        public delegate Task DataLoadedAsync(IList<ResponseModelCommonHeldMachineSearch.Data> elements);

        protected override string Tag
        {
            get { return nameof(CommonHeldMachineAllSearchOperation); }
        }

        protected override string EntryPoint
        {
            get { return "/Common_HeldMachine_All_Search"; }
        }

        protected override string Uri
        {
            // Parameters already begins with "?", so it is appended directly after the entry
            // point.
            get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; }
        }

        protected override internal int OperationId
        {
            get { return 20; }
        }
        
        public event DataLoadedAsync OnDataLoadedAsync;

        private string Parameters { get; }

        public CommonHeldMachineAllSearchOperation(Args args)
        {
            StrBuilder.Length = 0;

            // 表示件数上限
            StrBuilder.Append("?Lmt=");
            // Limit and Start are always written, even when they are 0.
            StrBuilder.Append(args.Limit);

            // 表示開始位置
            StrBuilder.Append("&Start=");
            StrBuilder.Append(args.Start);

			// 企業コード
			var companyCode = args.CompanyCode;
            // Company code and office are left out entirely when null or empty, and are appended
            // without escaping. Example: Limit 20, Start 40, no company code and office "7" give
            // ?Lmt=20&Start=40&MyOffice=7.
            if (!string.IsNullOrEmpty(companyCode))
            {
                StrBuilder.Append("&CompanyCd=");
                StrBuilder.Append(companyCode);
            }

			// マイオフィスID
			var myOffice = args.MyOffice;
            if (!string.IsNullOrEmpty(myOffice))
            {
                StrBuilder.Append("&MyOffice=");
                StrBuilder.Append(myOffice);
            }

            this.Parameters = StrBuilder.ToString();
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", GarteLix.Network.RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            var res = JsonConvert.DeserializeObject<Result>(json);

            // On any Result other than "0" the handler is detached without being called and the
            // parsed result is returned.
            if (!string.Equals(res.Result, "0"))
            {
                this.OnDataLoadedAsync = null;

                return res;
            }

            if (this.OnDataLoadedAsync != null)
            {
                // The subscriber receives Value.Machines and is awaited before the event is
                // cleared, so it fires at most once.
                await this.OnDataLoadedAsync.Invoke(res.Value.Machines);
            }

            this.OnDataLoadedAsync = null;
            return res;
        }
    }
}
