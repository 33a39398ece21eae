/*
 * Calls /Common_System_Auth by GET with the current access token as Bearer. When the reply's
 * result code is ResultCodes.Success, it awaits OnDataLoadedAsync with the
 * ResponseModelCommonSystemAuth value. Subscribers are cleared once the result code has been
 * checked, whether or not it succeeded, so they must attach again before any later StartAsync.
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
    public class CommonSystemAuthOperation : FENNETORestOperation
    {
        static readonly bool IsDebugLog = false;
        static readonly StringBuilder StrBuilder = new StringBuilder();
        public delegate Task DataLoadedAsync(ResponseModelCommonSystemAuth result);
        public event DataLoadedAsync OnDataLoadedAsync;

        protected override string Tag { get { return "CommonSystemAuthOperation"; } }
        protected override string EntryPoint { get { return "/Common_System_Auth"; } }
        protected override string Uri { get { return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters; } }
        protected internal override int OperationId { get { return 34; } }

        string Parameters { get; }

        public CommonSystemAuthOperation() { }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            Result res = Newtonsoft.Json.JsonConvert.DeserializeObject<Result>(json);
            // A missing Result deserializes to null and counts as failure, because string.Equals
            // compares it with "0".
            if (!string.Equals(res.Result, ResultCodes.Success))
            {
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

        class Result : RestResultValue<ResponseModelCommonSystemAuth>
        {
        }
    }
}
