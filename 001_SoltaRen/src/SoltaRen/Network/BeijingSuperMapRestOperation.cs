/*
 * Turns SuperMap REST responses into results for the RestOperation pipeline. OnPostExecute
 * receives the response object and checks its Status: the value "10000" goes to Success, and any
 * other value goes to Error along with the response's Info text. CreateStatusErrorMessage supplies
 * the message text when the HTTP request itself fails.
 */
using GarteLix.Network;
using SoltaRen.Network.Model;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace SoltaRen.Network
{
    /// <summary>
    /// SuperMap REST APIのレスポンス処理クラスです。
    /// <br>ステータスが10000の場合に成功として処理します。</br>
    /// </summary>
    public abstract class BeijingSuperMapRestOperation : RestOperation
    {
        /// <summary>ログ出力の有無を設定します。</summary>
        /// <remarks>true:出力する、false:出力しない</remarks>
        public const bool IsDebugLog = false;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public BeijingSuperMapRestOperation()
        {
        }

        /// <summary>
        /// 送信成功時の処理を実装します。
        /// </summary>
        /// <param name="obj">レスポンスデータ。</param>
        /// <returns>処理結果。</returns>
        protected override async Task<int> OnPostExecute(object obj)
        {
            // The as-cast yields null for a null object or any other type, so an unexpected
            // response reaches the -1 return instead of throwing.
            BeijingSuperMapRestResult res = obj as BeijingSuperMapRestResult;
            if (res != null)
            {
                // Status is compared as an exact string, so only "10000" counts as success. A null
                // Status or any other code, such as "20003", takes the Error branch with res.Info.
                if ("10000" == res.Status)
                {
                    return await Success();
                }
                else
                {
                    return await Error(res.Info);
                }
            }
            // -1 is returned only when the response object could not be read as a
            // BeijingSuperMapRestResult.
            return -1;
        }

        /// <summary>
        /// 送信失敗時のメッセージを作成する処理を実装します。
        /// </summary>
        /// <param name="httpStatusCode">HTTPステータスコード。</param>
        /// <returns>メッセージ。</returns>
        protected override string CreateStatusErrorMessage(HttpStatusCode httpStatusCode)
        {
            // Each listed 4xx code breaks out of the switch, and unlisted codes skip it, so all
            // codes reach the same return below.
            switch (httpStatusCode)
            {
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.PaymentRequired:
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.MethodNotAllowed:
                case HttpStatusCode.NotAcceptable:
                case HttpStatusCode.ProxyAuthenticationRequired:
                case HttpStatusCode.RequestTimeout:
                case HttpStatusCode.Conflict:
                case HttpStatusCode.Gone:
                case HttpStatusCode.LengthRequired:
                case HttpStatusCode.PreconditionFailed:
                case HttpStatusCode.RequestEntityTooLarge:
                case HttpStatusCode.RequestUriTooLong:
                case HttpStatusCode.UnsupportedMediaType:
                case HttpStatusCode.RequestedRangeNotSatisfiable:
                case HttpStatusCode.ExpectationFailed:
                case HttpStatusCode.UpgradeRequired:
                    break;
            }
            // The result is an empty string whatever the status code.
            return string.Empty;
        }
    }
}
