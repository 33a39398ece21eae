/*
 * Sends the app id and version to the agreement registration endpoint on the main server as a
 * form-encoded body, authenticated with the bearer token held by RestManager. The caller builds
 * Args through the Builder, and the constructor turns them into Content once. No parsing override
 * exists, so the response is handled by the inherited FENNETORestOperation code.
 */
using GarteLix.Network;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SoltaRen.Network.Operations
{
    public class CommonAgreementRegistrationOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        public class Args
        {
            public readonly string AppId;
            public readonly string AppVer;

            private Args(Builder builder)
            {
                this.AppId = builder.AppId;
                this.AppVer = builder.AppVer;
            }

            public class Builder
            {
                public string AppId { get; private set; }
                public string AppVer { get; private set; }

                public Builder SetAppId(string appId)
                {
                    this.AppId = appId;

                    return this;
                }

                public Builder SetAppVer(string appVer)
                {
                    this.AppVer = appVer;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        protected override string Tag
        {
            get { return nameof(CommonAgreementRegistrationOperation); }
        }

        protected override internal int FunctionType
        {
            get { return 1; }
        }

        protected override string EntryPoint
        {
            get { return "/Common_Agreement_Registration"; }
        }

        protected override string Uri
        {
            // The server address is read from the RestManager singleton each time Uri is
            // evaluated, not fixed at construction.
            get { return RestManager.GetInstance().ServerAddress + EntryPoint; }
        }

        protected override internal int OperationId
        {
            get { return 4; }
        }

        public CommonAgreementRegistrationOperation(Args args)
        {
            // The two keys become AppId=...&AppVer=... in an application/x-www-form-urlencoded
            // body, with the values percent-encoded by FormUrlEncodedContent.
            var dictionary = new Dictionary<string, string>() {
                { "AppId", args.AppId },
                { "AppVer", args.AppVer },
            };

            this.Content = new FormUrlEncodedContent(dictionary);
        }
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            // The token is fetched from RestManager when this is called, so a token replaced after
            // construction is still the one sent.
            return new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", GarteLix.Network.RestManager.GetInstance().AccessToken);
        }
    }
}
