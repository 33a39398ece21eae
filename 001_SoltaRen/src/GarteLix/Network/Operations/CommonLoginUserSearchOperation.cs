using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using GarteLix.Network.Model;
using SoltaRen;
using Newtonsoft.Json;
namespace GarteLix.Network.Operations
{
    public class CommonLoginUserSearchOperation : FENNETORestOperation
    {
#if DEBUG || RELEASE
        static readonly bool IsDebugLog = false; // 通常はfalse
#else
#error unknown mode
#endif

        protected override string Tag { get { return "CommonLoginUserSearchOperation"; } }
        protected override string EntryPoint { get { return "/Common_Login_User_Search"; } }
        protected override string Uri { get { return RestManager.GetInstance().ServerAddress + EntryPoint; } }
        protected internal override int OperationId { get { return 3; } }

        public CommonLoginUserSearchOperation() { }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            if (IsDebugLog)
            {
                // デバッグ用処理
            }
            Result res = Newtonsoft.Json.JsonConvert.DeserializeObject<Result>(json);
            if (!string.Equals(res.Result, ResultCodes.Success))
            {
                return res;
            }
            ApplicationManager.Instance.SaveLoginUserInfo(res.Value);
            return res;
        }


        class Result : RestResultValue<ResponseModelCommonLoginUserSearch>
        {
        }
    }
}
