using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GarteLix.Network.Model;
using Newtonsoft.Json;
namespace GarteLix.Network.Operations
{
    public abstract class BaseLoginOperation<T> : FENNETORestOperation where T : BaseResponseModelLogin
    {
#if DEBUG || RELEASE
        static readonly bool IsDebugLog = false; // 通常はfalse
#else
#error unknown mode
#endif

        public const int Agreed = 1;
        public const int Disagreed = 0;

        public const string NoHistory = "0";
        public const string WithHistory = "1";

        // 護くらID特別規約等への同意の経歴(garteLixAgree)が「''」(空文字)だった場合
        public const string NotCovered = "";

        const string KeyLoginId = "LangId";

        const string Format = "{0}:{1}";

        public delegate Task DataLoadedAsync(T result);
        public event DataLoadedAsync OnDataLoadedAsync;

        readonly string _gesId;
        readonly string _password;

        protected override string Uri { get { return RestManager.GetInstance().ServerAddress + EntryPoint; } }

        protected BaseLoginOperation(Args args)
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>()
            {
                { KeyLoginId, args.LanguageCode },
            });
            this._gesId = args.GesId;
            this._password = args.Password;
            Content = content;
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(string.Format(Format, _gesId, _password));
            return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(plainTextBytes));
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
                OnDataLoadedAsync = null;
                return res;
            }
            T result = res.Value;
            // アクセストークン情報を更新する。
            RestManager.GetInstance().RefreshAccessToken(result.AccessToken, result.RefreshToken, true);
            if (OnDataLoadedAsync != null)
            {
                await OnDataLoadedAsync.Invoke(result);
            }
            OnDataLoadedAsync = null;
            return res;
        }

        public class Args
        {
            public readonly string GesId;
            public readonly string Password;
            public readonly string LanguageCode;

            private Args(Builder builder)
            {
                this.GesId = builder.GesId;
                this.Password = builder.Password;
                this.LanguageCode = builder.LanguageCode;
            }

            public class Builder
            {
                public string GesId { get; private set; }
                public string Password { get; private set; }
                public string LanguageCode { get; private set; }
                public Builder SetGesId(string gesId)
                {
                    GesId = gesId;
                    return this;
                }
                public Builder SetPassword(string password)
                {
                    Password = password;
                    return this;
                }
                public Builder SetLanguageCode(string languageCode)
                {
                    LanguageCode = languageCode;
                    return this;
                }
                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        class Result : RestResultValue<T>
        {
        }
    }
}
