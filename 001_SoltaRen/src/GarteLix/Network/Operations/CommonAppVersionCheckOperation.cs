/*
 * Queries the newest application version by GET, the base default, to /Common_AppVersion_Check,
 * with app code, OS and current version in the query string and the access token as Bearer. On a
 * successful result code, ParseJsonAsync awaits OnDataLoadedAsync with the parsed
 * ResponseModelCommonAppVersionCheck. The handlers are cleared after either result code, so
 * subscribers must attach before StartAsync, and each parsed reply notifies them at most once.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GarteLix.Network.Model;
using Newtonsoft.Json;
namespace GarteLix.Network.Operations
{
    public class CommonAppVersionCheckOperation : FENNETORestOperation
    {
        static readonly bool IsDebugLog = false;
        static readonly StringBuilder StrBuilder = new StringBuilder();
        public delegate Task DataLoadedAsync(ResponseModelCommonAppVersionCheck result);
        public event DataLoadedAsync OnDataLoadedAsync;

        protected override string Tag { get { return "CommonAppVersionCheckOperation"; } }
        protected override string EntryPoint { get { return "/Common_AppVersion_Check"; } }
        /// <summary>
        /// Because FunctionType stays Get, the query string is the only way these values reach the
        /// server; Content is never set here.
        /// </summary>
        protected override string Uri { get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; } }
        protected internal override int OperationId { get { return 35; } }

        string Parameters { get; }

        public CommonAppVersionCheckOperation(Args args)
        {
            // Built once in the constructor and appended by Uri. For AppCode A, UnitOs B and
            // AppVer 1.0 it gives ?AppCode=A&UnitOs=B&AppVer=1.0, with the values inserted as
            // given.
            Parameters =
                "?AppCode=" + args.AppCode +
                "&UnitOs=" + args.UnitOs +
                "&AppVer=" + args.AppVer;
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            Result res = Newtonsoft.Json.JsonConvert.DeserializeObject<Result>(json);
            if (!string.Equals(res.Result, ResultCodes.Success))
            {
                // A failed result code drops the subscribers without calling them, but the
                // envelope is still returned to the base class.
                OnDataLoadedAsync = null;
                return res;
            }
            if (OnDataLoadedAsync != null)
            {
                await OnDataLoadedAsync.Invoke(res.Value);
            }
            OnDataLoadedAsync = null;
            return res;
        }

        /// <summary>
        /// Immutable request values that only the nested Builder can create, through Build; any
        /// value left unset stays null.
        /// </summary>
        public class Args
        {
            public readonly string AppCode;
            public readonly string UnitOs;
            public readonly string AppVer;

            private Args(Builder builder)
            {
                this.AppCode = builder.AppCode;
                this.UnitOs = builder.UnitOs;
                this.AppVer = builder.AppVer;
            }

            public class Builder
            {
                public string AppCode { get; private set; }
                public string UnitOs { get; private set; }
                public string AppVer { get; private set; }
                public Builder SetAppCode(string appCode)
                {
                    AppCode = appCode;
                    return this;
                }
                public Builder SetUnitOs(string unitOs)
                {
                    UnitOs = unitOs;
                    return this;
                }
                public Builder SetAppVer(string appVer)
                {
                    AppVer = appVer;
                    return this;
                }
                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        class Result : RestResultValue<ResponseModelCommonAppVersionCheck>
        {
        }
    }
}
