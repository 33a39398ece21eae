/*
 * Requests one page of the delivery list. The constructor writes Limit and Start into the query
 * string, and Uri appends it to the server address and entry point. When the reply's code is "0",
 * ParseJsonAsync awaits the OnDataLoadedAsync handlers with the DeliveredParts array, then removes
 * them. Unlike the other two searches, it sets its own reply timeout.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Network.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SoltaRen.Network.Operations
{
    /// <summary>
    /// リマンニ納品依頼一覧表示操作
    /// </summary>
    public class CommonRemanDeliveryInfoSearchOperation : FENNETORestOperation
    {
        public delegate Task DataLoadedAsync(IList<ResponseModelDeliveryInfoSearch.Data> elements);
        public event DataLoadedAsync OnDataLoadedAsync;

        /// <summary>
        /// リクエスト bind parameters
        /// </summary>
        private string Parameters { get; }

        /// <summary>
        /// デバッグ用ログを表示フラグ
        /// </summary>
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// Shared by all instances and cleared at the start of each constructor, so a leftover from
        /// another operation never leaks into this query.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        protected override string Tag
        {
            get
            {
                return "CommonRemanDeliveryInfoSearchOperation";
            }
        }

        protected override string EntryPoint
        {
            get
            {
                return "/Reman_DeliveryInfo_Search";
            }
        }

        protected internal override long TimeoutMillis
        {
            get
            {
                // 60 * 1000 = 60000 milliseconds, one minute.
                return 60 * 1000;
            }
        }

        protected override string Uri
        {
            get
            {
                return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters;
            }
        }

        protected internal override int OperationId
        {
            get
            {
                return 120;
            }
        }

        /// <summary>
        /// 再製品納品依頼一覧取得
        /// </summary>
        /// <param name="args">パラメータ</param>
        public CommonRemanDeliveryInfoSearchOperation(Args args)
        {
            StrBuilder.Length = 0;
            // Both values are always sent, even when never set, since the ints default to 0: a
            // bare Build gives "?Lmt=0&Start=0". Limit 20 and start 40 give "?Lmt=20&Start=40".
            StrBuilder.Append("?Lmt=");
            StrBuilder.Append(args.Limit);
            StrBuilder.Append("&Start=");
            StrBuilder.Append(args.Start);

            Parameters = StrBuilder.ToString();
        }

        /// <summary>
        /// ヘッダー設定
        /// </summary>
        /// <returns></returns>
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(json);
            }
            var res = JsonConvert.DeserializeObject<Result>(json);
            // A code other than "0" drops the handlers uncalled, and the Result goes back to the
            // caller unchanged.
            if (!string.Equals(res.Result, "0"))
            {
                OnDataLoadedAsync = null;
                //処理エラー時はコールバックを使用しない（エラーメッセージの表示を通常どおりに行う）
                return res;
            }
            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("NumOfElements={0}", res.Value.DeliveredParts.Length));
            }
            if (OnDataLoadedAsync != null)
            {
                var output = res.Value.DeliveredParts;
                await OnDataLoadedAsync(output);
            }
            // Cleared after the handlers finish, so they run at most once for this instance.
            OnDataLoadedAsync = null;
            return res;
        }

        /// <summary>
        /// パラメーター
        /// </summary>
        public class Args
        {
            public readonly int Limit;
            public readonly int Start;

            /// <summary>
            /// Private, so an Args comes only from Builder.Build, which copies the builder's two
            /// ints.
            /// </summary>
            private Args(Builder builder)
            {
                Limit = builder.Limit;
                Start = builder.Start;
            }

            /// <summary>
            /// 生成クラス
            /// </summary>
            public class Builder
            {
                /// <summary>
                /// Limit
                /// </summary>
                public int Limit { get; private set; }

                /// <summary>
                /// 開始位置
                /// </summary>
                public int Start { get; private set; }

                /// <summary>
                /// 取得件数
                /// </summary>
                /// <param name="limit">Limit</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetLimit(int limit)
                {
                    // Setters store the value and return the builder for chaining. No range check
                    // is made here.
                    Limit = limit;
                    return this;
                }

                /// <summary>
                /// 開始位置
                /// </summary>
                /// <param name="start">位置</param>
                /// <returns></returns>
                public Builder SetStart(int start)
                {
                    Start = start;
                    return this;
                }

                /// <summary>
                /// 生成
                /// </summary>
                /// <returns></returns>
                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        /// <summary>
        /// Fixes the generic type JsonConvert creates for this reply.
        /// </summary>
        private class Result : RestResultValue<ResponseModelDeliveryInfoSearch>
        {
        }
    }
}
