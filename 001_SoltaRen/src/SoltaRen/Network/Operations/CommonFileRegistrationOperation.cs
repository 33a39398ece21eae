/*
 * Uploads a file's data and extension to the file registration endpoint as a JSON body and reports
 * the server's file id to a subscriber. Args carries the data, the extension and a caller-chosen
 * Key. The constructor writes the first two into Content and keeps Key locally. When the response
 * is parsed, a Result of "0" raises OnRegisteredAsync with that Key and the returned FileId, so
 * the caller can match each reply to its request.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.CommonFileRegistrationOperation;

namespace SoltaRen.Network.Operations
{
    public class CommonFileRegistrationOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        public class Args
        {
            public readonly string Data;
            public readonly string Extention;
            public readonly string Key;

            private Args(Builder builder)
            {
                this.Data = builder.Data;
                this.Extention = builder.Extention;
                this.Key = builder.Key;
            }

            public class Builder
            {
                public string Data { get; private set; }
                public string Extention { get; private set; }
                public string Key { get; private set; }

                public Builder SetData(string data)
                {
                    this.Data = data;

                    return this;
                }

                public Builder SetExtention(string extention)
                {
                    this.Extention = extention;

                    return this;
                }

                public Builder SetKey(string key)
                {
                    this.Key = key;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : RestResultValue<ResponseModelCommonFileRegistration> { }

        public delegate Task RegisteredAsync(string key, string fileId);

        protected override string Tag
        {
            get { return nameof(CommonFileRegistrationOperation); }
        }

        protected override internal int FunctionType
        {
            get { return 1; }
        }

        protected override string EntryPoint
        {
            get { return "/Common_File_Registration"; }
        }

        protected override internal long TimeoutMillis
        {
            // Overrides the base timeout with 30000 ms, that is 30 seconds.
            get { return 30000L; }
        }

        protected override internal int OperationId
        {
            get { return 65; }
        }

        protected override string Uri
        {
            get { return RestManager.GetInstance().ServerAddress + EntryPoint; }
        }

        public event RegisteredAsync OnRegisteredAsync;

        private string _key { get; }

        public CommonFileRegistrationOperation(Args args)
        {
            // The JSON is assembled by concatenation, so Data and Extention are inserted exactly
            // as given. The property name sent is "Extension". Example: Data "abc" and Extention
            // "png" give {"Data":"abc","Extension":"png"}.
            var arg = "{" +
                  "\"Data\":\"" +
                  args.Data +
                  "\"," +
                  "\"Extension\":\"" +
                  args.Extention +
                  "\"" +
                  "}";

            // Key is kept only for the callback and does not appear in the request body.
            _key = args.Key;

            this.Content = new StringContent(arg, Encoding.UTF8, "application/json");
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            var res = JsonConvert.DeserializeObject<Result>(json);

            // Any Result other than "0" detaches the handler so the check below skips it. Unlike
            // the other operations here, the method then falls through and returns the parsed
            // result from the end.
            if (!string.Equals(res.Result, "0"))
            {
                this.OnRegisteredAsync = null;
            }

            if (this.OnRegisteredAsync != null)
            {
                // When Value is absent the handler receives a null fileId. The handler is not
                // cleared after this call.
                await this.OnRegisteredAsync.Invoke(_key, res.Value?.FileId);
            }

            return res;
        }
    }
}
