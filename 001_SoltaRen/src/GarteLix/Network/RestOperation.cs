/*
 * Runs one HTTP request and routes its outcome for each operation subclass. StartAsync calls
 * DoInBackground, which sets up an HttpClient with the subclass's timeout and Authorization header
 * and sends GET or POST according to FunctionType. The reply becomes a byte-array result or the
 * object from ParseJsonAsync, while transport failures and empty error bodies become Error
 * objects. CmnOnPostExecute reports an Error through OnErroredAsync and stops; otherwise
 * OnPostExecute decides the final code.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GarteLix.Network.Model;
using SoltaRen.Network.Resx;
namespace GarteLix.Network
{
    public abstract class RestOperation
    {
        static readonly bool IsDebugLog = false;
        public const int Succeeded = 0;
        public const int Errored = -1;
        protected const int Get = 0;
        protected const int Post = 1;
        protected abstract string Tag { get; }
        protected abstract string EntryPoint { get; }
        protected abstract string Uri { get; }
        /// <summary>
        /// When overridden to true, no request is sent and ParseJsonAsync receives null, so the
        /// subclass must produce the data itself.
        /// </summary>
        protected internal virtual bool UseDammyJson { get { return false; } }
        protected internal virtual int FunctionType { get { return Get; } }
        protected internal abstract int OperationId { get; }
        /// <summary>
        /// Sixty seconds by default, applied as the HttpClient timeout; an expiry surfaces as
        /// TaskCanceledException.
        /// </summary>
        protected internal virtual long TimeoutMillis { get { return 60000L; } }

        public delegate Task OperationErroredAsync(string errorCode, string errorMsg);

        public event OperationErroredAsync OnErroredAsync;

        /// <summary>
        /// Set by subclass constructors and read only for POST; a GET ignores it. The getter is
        /// private, so subclasses cannot read back what they set.
        /// </summary>
        protected HttpContent Content { private get; set; }

        protected virtual AuthenticationHeaderValue GetAuthentication()
        {
            return null;
        }

        public RestOperation() { }

        protected virtual async Task<object> ParseJsonAsync(string json)
        {
            if (IsDebugLog)
            {
                // デバッグ用処理
            }
            return null;
        }

        protected virtual async Task<object> ProcessingByteArray(byte[] byteArray, string fileName)
        {
            if (IsDebugLog)
            {
                // デバッグ用処理
            }
            return null;
        }

        public async Task<int> StartAsync()
        {
            if (IsDebugLog)
            {
                Log.Debug(Tag, "StartAsync");
            }
            // The result is a parsed object, an Error, or null. Only an Error stops here, so null
            // and a parsed envelope both reach OnPostExecute.
            object result = await DoInBackground(FunctionType);
            if (await CmnOnPostExecute(result))
            {
                // The base OnPostExecute returns Succeeded, so unless a subclass overrides it, a
                // reply with a non-success result code still ends as Succeeded; that case is
                // handled only inside ParseJsonAsync.
                return await OnPostExecute(result);
            }
            return Errored;
        }

        async Task<object> DoInBackground(int functionType)
        {
            if (UseDammyJson)
            {
                return await ParseJsonAsync(null);
            }
            using (HttpClient client = new HttpClient())
            {
                /** Common preparation Start */
                /** Specify number of timeout in milliseconds */
                client.Timeout = System.TimeSpan.FromMilliseconds(TimeoutMillis);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // Null from the base GetAuthentication leaves the request without an Authorization
                // header.
                client.DefaultRequestHeaders.Authorization = GetAuthentication();
                /** Common preparation End */
                if (IsDebugLog)
                {
                    // デバッグ用処理
                }
                try
                {
                    /** Common request and response processing Start */
                    HttpResponseMessage response = null;
                    switch (functionType)
                    {
                        case Post:
                            response = await client.PostAsync(Uri, Content);
                            break;
                        case Get:
                        // Any FunctionType other than Post, including unknown values, is sent as
                        // GET.
                        default:
                            response = await client.GetAsync(Uri);
                            break;
                    }
                    if (response == null)
                    {
                        return null;
                    }
                    if (IsDebugLog)
                    {
                        Log.Debug(Tag, "RequestMessage:" + response.RequestMessage.ToString());
                        Log.Debug(Tag, "StatusCode:" + response.StatusCode.ToString());
                        Log.Debug(Tag, "IsSuccessStatusCode:" + response.IsSuccessStatusCode.ToString());
                        Log.Debug(Tag, "Headers:" + response.Headers.ToString());
                        Log.Debug(Tag, "ContentType:" + response.Content.Headers.ContentType?.ToString());
                        if (response.Content.Headers.ContentType != null)
                        {
                            Log.Debug(Tag, "MediaType:" + response.Content.Headers.ContentType.MediaType);
                        }
                    }
                    var statusCode = response.StatusCode;
                    // This flag matters only when the body is empty. An error status with a
                    // non-empty body is still parsed as JSON, so the server's own result code
                    // reports the failure.
                    var dummyStatus = HasErrorHttpStatusCode(statusCode);
                    // A missing content type maps to the empty string and takes the JSON branch.
                    switch (response.Content?.Headers?.ContentType?.MediaType ?? string.Empty)
                    {
                        case "application/octet-stream":
                            var fileName = response.Content?.Headers?.ContentDisposition?.FileName;
                            // Binary replies skip the status check and go to ProcessingByteArray
                            // with the Content-Disposition file name, which may be null; the base
                            // implementation returns null.
                            var byteArray = await response.Content?.ReadAsByteArrayAsync();
                            return await ProcessingByteArray(byteArray, fileName);
                        default:
                            var strJson = await response.Content.ReadAsStringAsync();
                            if (dummyStatus && string.IsNullOrEmpty(strJson))
                            {
                                return new Error(CreateStatusErrorMessage(statusCode));
                            }
                            return await ParseJsonAsync(strJson);
                    }
                    /** Common request and response End */
                }
                catch (HttpRequestException)
                {
                    // A send failure such as no connection gets the generic network error text.
                    return new Error(AppResources.Common_DialogMsg_NetworkError);
                }
                catch (TaskCanceledException)
                {
                    // HttpClient reports a timeout as a cancellation, so a timeout shares the
                    // network error text.
                    return new Error(AppResources.Common_DialogMsg_NetworkError);
                }
                catch (Exception e)
                {
                    // Any other exception, including one thrown while a subclass parses the reply,
                    // becomes an Error whose text comes from CreateExceptionMessage.
                    return new Error(CreateExceptionMessage(e));
                }
            }
        }

        async Task<bool> CmnOnPostExecute(object obj)
        {
            if (IsDebugLog)
            {
                Log.Debug(Tag, "CmnOnPostExecute");
            }
            // An Error object is the only failure signal from DoInBackground; the error code
            // passed to handlers is always empty here.
            Error error = obj as Error;
            if (error != null)
            {
                if (OnErroredAsync != null)
                {
                    await OnErroredAsync.Invoke(string.Empty, error.Message);
                }
                // Clearing the event after the report means each subscription fires at most once;
                // a later StartAsync on the same object needs its handlers attached again.
                OnErroredAsync = null;
                return false;
            }
            return true;
        }

        protected virtual async Task<int> OnPostExecute(object obj)
        {
            if (IsDebugLog)
            {
                Log.Debug(Tag, "OnPostExecute");
            }
            return Succeeded;
        }

        protected virtual async Task<int> Success()
        {
            if (IsDebugLog)
            {
                Log.Debug(Tag, "Success");
            }
            return Succeeded;
        }

        /// <summary>
        /// StartAsync does not call this method; subclasses can use it to report a message through
        /// OnErroredAsync with an empty code. It clears the handlers as CmnOnPostExecute does and
        /// returns Errored.
        /// </summary>
        protected virtual async Task<int> Error(string errorMessage)
        {
            if (IsDebugLog)
            {
                Log.Debug(Tag, "Error errorMessage:" + errorMessage);
            }
            if (OnErroredAsync != null)
            {
                await OnErroredAsync.Invoke(string.Empty, errorMessage);
            }
            OnErroredAsync = null;
            return Errored;
        }

        /// <summary>
        /// 指定されたステータスコードがエラーコードかどうかを判定する。
        /// </summary>
        /// <param name="httpStatusCode">ステータスコード。</param>
        /// <returns>true:エラー / false:エラー以外</returns>
        bool HasErrorHttpStatusCode(HttpStatusCode httpStatusCode)
        {
            // クライアント・サーバエラー
            if (((int)httpStatusCode >= 400 && (int)httpStatusCode <= 417)     // Client Error
                || httpStatusCode == HttpStatusCode.UpgradeRequired            // 426 Upgrade Required
                || ((int)httpStatusCode >= 500 && (int)httpStatusCode <= 505)  // Server Error
               )
            {
                // For example, 404 and 417 give true, 418 and 425 give false, 426 gives true, 503
                // gives true and 507 gives false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// HTTPステータスコードのエラー文言を作成する。
        /// </summary>
        /// <returns>エラー文言。</returns>
        protected virtual string CreateStatusErrorMessage(HttpStatusCode statusCode)
        {
            // The enum value is passed to the format string, so a 404 is inserted as its enum name
            // NotFound.
            return string.Format(AppResources.DialogMsg_Error_HttpStatusCode, statusCode);
        }

        string CreateExceptionMessage(System.Exception e)
        {
            // Produces three parts on separate lines, such as "OperationId:35", then the exception
            // message, then the stack trace.
            StringBuilder builder = new StringBuilder();
            builder.Append("OperationId:");
            builder.Append(OperationId);
            builder.Append("\n");

            builder.Append(e.Message);
            builder.Append("\n");
            builder.Append(e.StackTrace);

            return builder.ToString();
        }
    }

    /// <summary>
    /// Result codes are compared as strings against the envelope's Result field: "0" means success
    /// and "1" means failure.
    /// </summary>
    public sealed class ResultCodes
    {
        public const string Success = "0";
        public const string Failure = "1";
    }
}
