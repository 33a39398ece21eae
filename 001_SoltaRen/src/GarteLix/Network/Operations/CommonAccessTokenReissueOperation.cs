/*
 * Asks the server for a fresh token pair by POSTing the stored refresh token as JSON to
 * /Common_AccessToken_Reissue, with the current access token as Bearer. RestOperation.StartAsync
 * sends the request and hands the reply to ParseJsonAsync. ParseJsonAsync deserializes the
 * envelope and, only when its result code equals ResultCodes.Success, passes both new tokens to
 * RestManager. The body is fixed at construction, so the refresh token sent is the one held when
 * the object was built.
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
    public class CommonAccessTokenReissueOperation : FENNETORestOperation
    {
        static readonly bool IsDebugLog = false;
        static readonly StringBuilder StrBuilder = new StringBuilder();

        protected override string Tag { get { return "CommonAccessTokenReissueOperation"; } }
        protected internal override int FunctionType { get { return Post; } }
        protected override string EntryPoint { get { return "/Common_AccessToken_Reissue"; } }
        protected override string Uri { get { return RestManager.GetInstance().ServerAddress + EntryPoint; } }
        protected internal override int OperationId { get { return 2; } }

        public CommonAccessTokenReissueOperation()
        {
            // The builder is static and so shared by every instance; resetting its length first
            // keeps an earlier body from carrying over into this one.
            StrBuilder.Length = 0;
            StrBuilder.Append("{\"RefreshToken\":\"");
            StrBuilder.Append(RestManager.GetInstance().RefreshToken);
            StrBuilder.Append("\"}");
            Content = new StringContent(StrBuilder.ToString(), Encoding.UTF8, "application/json");
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            Result res = Newtonsoft.Json.JsonConvert.DeserializeObject<Result>(json);
            // A missing Result deserializes to null, and string.Equals with "0" then gives false,
            // so it counts as failure and no tokens are stored.
            if (!string.Equals(res.Result, ResultCodes.Success))
            {
                return res;
            }
            ResponseModelCommonAccessTokenReissue result = res.Value;
            // アクセストークン情報を更新する。
            RestManager.GetInstance().RefreshAccessToken(result.AccessToken, result.RefreshToken, false);
            return res;
        }

        class Result : RestResultValue<ResponseModelCommonAccessTokenReissue>
        {
        }
    }
}
