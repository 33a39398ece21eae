/*
 * Runs queued REST operations one after another through a single shared instance, and holds the
 * tokens and timestamps that decide whether a run may start. Callers set the server address, app
 * code and tokens, queue operations with SetOperation and then call StartAsync. StartAsync checks
 * run state and token validity and may put a token reissue operation at the front of the queue.
 * CmnStartAsync and SucceededAsync then hand off back and forth, starting each dequeued operation
 * until the queue is empty. An operation that reports an error reaches ErroredAsync, which drops
 * the rest of the queue and raises OnErrored, while CancelOperations stops a run from outside.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarteLix.Network.Operations;

namespace GarteLix.Network
{
    public class RestManager
    {
        /// <summary>
        /// クラス名（ログ出力時の文言）
        /// </summary>
        private const string Tag = "RestManager";

        /// <summary>
        /// リリース時にデバックモードがfalseに変更させているため
        /// Trace上げしているログも出さなくなってしまっている。
        /// 
        /// 万が一、Informationが上がらない事態になっても確認できるようにTraceレベルで
        /// 問題が起こったと思われるログを出すようにする
        /// 
        /// トレースの確認方法は以下の通り
        /// VisualStudio \"表示\" -> \"出力\"
        /// </summary>
        internal const bool IsDebug = false;

        // --------------------------------------------------------------

        readonly Queue<RestOperation> _operationQueue
            = new Queue<RestOperation>();

        #region <<Define>>

        //
        // Err codes
        //
        /// <summary>
        /// OperationStartでエラーが起こらない場合のステータスです。
        /// </summary>
        public const int OperationStartSucceeded = 0;
        /// <summary>
        /// Returned by CheckStatus while a run is in progress, that is, while _isStarting is true.
        /// </summary>
        public const int ErrorCodeOperationAlreadyStarted = 0x9001;
        /// <summary>
        /// Returned by CheckStatus when a start is attempted with nothing queued.
        /// </summary>
        public const int ErrorCodeNo_operationQueue = 0x9002;
        /// <summary>
        /// Returned by StartAsync when token checking is on and 24 hours have passed since
        /// LastTokenRefreshTime; the queue is cleared before returning.
        /// </summary>
        public const int ErrorCodeInvalidRefreshToken = 0x9991;

        // --------------------------------------------------------------

        //
        // Delegates
        //

        public delegate Task OnRestErrored(int operationId, string errorCode, string errorMsg);
        public delegate Task OnRestCancelled();
        /// <summary>
        /// RefreshAccessToken passes the same time stamp it stored, so a handler can save exactly
        /// the values held here.
        /// </summary>
        public delegate Task TokenUpdated(string accessToken, string refreshToken, DateTime lastTokenRefreshTime, bool onLogin);

        #endregion

        #region <<Rest Proeprty>>
       
        /// <summary>
        /// Single instance
        /// </summary>
        private static RestManager _instance;


        /// <summary>
        /// 現在実行中のOperation。
        /// </summary>
        private RestOperation _currentOperation;

        #region <<Server Setting>>

        /// <summary>
        /// サーバアドレス
        /// </summary>
        internal string ServerAddress { get; private set; }
        /// <summary>
        /// Set only together with ServerAddress through SetServerAddress.
        /// </summary>
        internal string LocationServerAddress { get; private set; }

        /// <summary>
        /// サーバのアドレスを設定する
        /// </summary>
        /// <param name="address"></param>
        public void SetServerAddress(string address , string locationAddress)
        {
            this.ServerAddress = address;
            this.LocationServerAddress = locationAddress;
        }
        #endregion
        #region <<AppCode Setting>>

        /// <summary>
        /// アプリケーションコード
        /// </summary>
        internal string AppCode { get; private set; }

        public void SetAppCode(string appCode)
        {
            this.AppCode = appCode;
        }
        #endregion

        #region <<Token setting>>

        /// <summary>
        /// アクセストークンを返却します
        /// </summary>
        internal string AccessToken { get; private set; }

        /// <summary>
        /// リフレッシュトークンを返却します
        /// </summary>
        internal string RefreshToken { get; private set; }

        /// <summary>
        /// アクセストークンを更新する
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="refreshToken"></param>
        internal void RefreshAccessToken(string accessToken , string refreshToken , bool onLogin)
        {

            // Read once so the stored LastTokenRefreshTime and the time passed to OnTokenUpdated
            // are the same value.
            DateTime dateTimeNow = DateTime.Now;
            // Token情報を新たに更新したタイミングで、SQLiteへ更新するイベントを行う
            SetAccessToken(accessToken, refreshToken, dateTimeNow);
            // イベントが登録されていれば、SQLiteに対して更新処理を行う
            if (this.OnTokenUpdated != null)
            {
                // The handler's Task is not awaited, so this method returns without waiting for
                // the handler to finish.
                this.OnTokenUpdated(accessToken, refreshToken, dateTimeNow, onLogin);
            }

        }

        /// <summary>
        /// トークン情報を更新する
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="refreshToken"></param>
        /// <param name="lastTokenRefreshTime"></param>
        public void SetAccessToken(string accessToken, string refreshToken, DateTime lastTokenRefreshTime)
        {
            this.AccessToken = accessToken;
            this.RefreshToken = refreshToken;
            // This time drives both validity windows: a restored time of 10:00 keeps the access
            // token valid until 12:00 and the refresh token until 10:00 the next day.
            this.LastTokenRefreshTime = lastTokenRefreshTime;
        }

        /// <summary>
        /// アクセストークンとリフレッシュトークンをセットします
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="refreshToken">リフレッシュトークン</param>
        internal void SetToken(string accessToken, string refreshToken)
        {

            this.AccessToken = accessToken;
            this.RefreshToken = refreshToken;
            // Stamps the current time like RefreshAccessToken, but raises no OnTokenUpdated event.
            this.LastTokenRefreshTime = DateTime.Now;
        }

        /// <summary>
        /// トークンをリセットします。
        /// </summary>
        public void ResetToken()
        {
            // LastTokenRefreshTime is left unchanged, so the validity properties still measure
            // from the old time, while IsAuthenticated becomes false.
            this.AccessToken = null;
            this.RefreshToken = null;
        }

        /// <summary>
        /// 認証済みの場合は、trueを返却します。
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                // Both tokens must be present, and an empty string counts as missing.
                return !String.IsNullOrEmpty(this.AccessToken) && !String.IsNullOrEmpty(this.RefreshToken);
            }
        }

        /// <summary>
        /// 最新のアクセストークン更新時刻
        /// </summary>
        private DateTime LastTokenRefreshTime { get; set; }

        /// <summary>
        /// 最終ログイン日
        /// </summary>
        public DateTime LastLoginDateTime { get; set; }

        /// <summary>
        /// アクセストークンの有効期間
        /// </summary>
        private bool IsValidAccesstoken
        {

            get
            {
                // The comparison is strict, so at exactly 120 minutes the token counts as expired.
                // If no time was ever set, the default DateTime makes this false.
                return (DateTime.Now <
                       (this.LastTokenRefreshTime + TimeSpan.FromMinutes(120)));
            }
        }

        /// <summary>
        /// リフレッシュトークンの有効期間
        /// </summary>
        public bool IsValidRefreshToken
        {
            get
            {
                // Uses the same strict comparison as the access token, but with a 24-hour window
                // from the same time stamp.
                return (DateTime.Now <
                       (this.LastTokenRefreshTime + TimeSpan.FromHours(24)));
            }
        }

        /// <summary>
        /// ログイン省略の有効期間
        /// </summary>
        public bool IsValidLoginOmit
        {
            get
            {
                // Measured from LastLoginDateTime, which callers set directly, so this window is
                // separate from token refreshes.
                return (DateTime.Now <
                       (this.LastLoginDateTime + TimeSpan.FromHours(24)));
            }
        }
        #endregion

        /// <summary>
        /// Operation開始のフラグ.
        /// </summary>
        bool _isStarting { get; set; }


        #region <<event>>
        /// <summary>
        /// エラー発生時の処理が設定されるEvent.
        /// </summary>
        public event OnRestErrored OnErrored;

        /// <summary>
        /// 通信がキャンセルされたスレッド上で実行されるべき処理が設定されるEvent.
        /// </summary>
        public event OnRestCancelled OnCancelled;

        /// <summary>
        /// Tokenが更新された際のSQLite操作の処理
        /// </summary>
        public event TokenUpdated OnTokenUpdated;
        #endregion

        // --------------------------------------------------------------

        //
        // Public Methods
        //

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        /// <returns></returns>
        public static RestManager GetInstance()
        {
            // Created on the first call. Every later call returns the same object, so the queue,
            // tokens and events are shared by all callers.
            if (_instance == null)
            {

                _instance = new RestManager();
            }

            return _instance;
        }

        // 通信処理のキャンセル状態
        public bool Canceled { get; set; }


        /// <summary>
        /// 非同期Restの処理を設定します.
        /// 
        /// </summary>
        /// <param name="op"></param>
        public void SetOperation(RestOperation op)
        {

            // Only queues the operation; nothing runs until StartAsync. The same instance queued
            // twice runs twice.
            _operationQueue.Enqueue(op);
        }



        /// <summary>
        /// 設定された各Operationの処理をキャンセルします.
        /// </summary>
        public void CancelOperations()
        {
            // 待ち行列クリア
            _operationQueue.Clear();

            if (this.OnCancelled != null)
            {
                // The handler is not awaited.
                this.OnCancelled();
            }

            // Removes every OnErrored subscriber, so callers must subscribe again before a later
            // run if they want error reports.
            this.OnErrored = null;
            _currentOperation = null;
            // Stays true until the next StartAsync resets it, or until ErroredAsync sets it again.
            Canceled = true;
        }

        /// <summary>
        /// 非同期処理を開始します
        /// </summary>
        /// <returns>開始処理の結果</returns>
        public async Task<int> StartAsync()
        {
            // By default the access and refresh tokens are checked.
            return await StartAsync(true);
        }


        /// <summary>
        /// <para>
        /// <paramref name="checkAccesstoken"/>
        /// により、アクセストークンの確認を行うか否かを決定します。条件は以下の通りです<br/>
        /// <br/>
        /// ・<paramref name="checkAccesstoken"/> == true<br/>
        /// <see cref="IsValidAccesstoken"/> = false<br/>
        /// 上記の条件で、アクセストークンの再発行を行います。<br/>
        /// </para>
        /// <br/>
        /// <para>
        /// ・<paramref name="checkAccesstoken"/> == false<br/>
        /// アクセストークンは発行せずに、通信を開始します<br/>
        /// ユーザ認証の通信時などに使用します<br/>
        /// 
        /// </para>
        /// <br/>
        /// 非同期Operationの開始を行います.
        /// 
        /// また待ち行列が空の場合に処理を開始しようとするとエラーを返します.
        /// </summary>
        /// <param name="checkAccesstoken">アクセストークンのチェックを行うか否か</param>
        /// <returns>開始処理の結果</returns>
        public async Task<int> StartAsync(bool checkAccesstoken)
        {

            // Reset on every start attempt, including attempts that then return an error code.
            Canceled = false;

            // If a run is already starting, that code is returned even when the queue is also
            // empty.
            if (CheckStatus() != RestManager.OperationStartSucceeded)
            {
                return CheckStatus();
            }

            // リフレッシュトークンの有効期間が終了していた場合は、キャンセル
            // 再ログインして値を更新させる
            if (!(IsValidRefreshToken) & checkAccesstoken)
            {
                // Queued operations are dropped, so the caller must log in again and queue them
                // once more.
                this._operationQueue.Clear();
                return ErrorCodeInvalidRefreshToken;
            }

            // Set before any operation runs, so another StartAsync during this run gets
            // ErrorCodeOperationAlreadyStarted.
            this._isStarting = true;

            // アクセストークンが有効期間切れていたら、Operationの待ち行列の先頭に
            // _TokenReissueOperationを差し込んで処理開始する
            if (!(IsValidAccesstoken) & checkAccesstoken)
            {
                // アクセストークンを再発行する
                // アクセストークンを更新後に、リトライを行う

                var opArray = _operationQueue.ToArray();
                // Rebuilds the queue with the reissue operation first. For example, [A, B] becomes
                // [reissue, A, B], so A and B run after the new token is fetched.
                this._operationQueue.Clear();

                var _accessTokenReissueOperation =
                    new CommonAccessTokenReissueOperation();

                _operationQueue.Enqueue(_accessTokenReissueOperation);


                // アクセストークン再発行後に、リトライを行う
                foreach (var op in opArray)
                {
                    _operationQueue.Enqueue(op);
                }
            }
            // Both token checks only apply when checkAccesstoken is true. Passing false skips
            // them, as used for user authentication requests.
            return await CmnStartAsync();
        }


        // --------------------------------------------------------------

        //
        // Private Methods
        //

        /// <summary>
        /// Operationの開始.
        /// </summary>
        async Task<int> CmnStartAsync()
        {
            // Needs a non-empty queue. On the first call CheckStatus ensures this, and on later
            // calls the count check in SucceededAsync does.
            _currentOperation = _operationQueue.Dequeue();
            // Lets a server error reported by this operation reach ErroredAsync. SucceededAsync
            // removes the handler again on success.
            _currentOperation.OnErroredAsync += ErroredAsync;

            // サーバ上でエラーが発生して、Operationが ErroredAsync() を呼んだ際は
            // 設定された OnErrored() が動くようになっている

            if (await _currentOperation.StartAsync() == OperationStartSucceeded)
            {
                // Runs through SucceededAsync, which starts the next operation, so the result of
                // the last operation travels back up through each await.
                return await SucceededAsync();
            }
            else
            {
                // Any start code other than success becomes -1, and the operation's own code is
                // not passed on. Operations still queued are not started from here.
                return -1;
            }
        }


        /// <summary>
        /// Operationの処理開始で、何かしらのエラーが起きた場合の処理.
        /// </summary>
        async Task ErroredAsync(string errorCode, string errorMsg)
        {
            // Once any operation reports an error, the remaining queued operations are discarded.
            _operationQueue.Clear();

            _isStarting = false;

            Canceled = true;

            if (this.OnErrored != null)
            {
                // OperationId is read here, before _currentOperation is cleared below, so this
                // order must stay.
                await this.OnErrored(_currentOperation.OperationId, errorCode, errorMsg);
            }

            _currentOperation = null;
        }


        /// <summary>
        /// RestOperationのStartAsyncメソッドが成功した時に行われる処理.
        /// </summary>
        async Task<int> SucceededAsync()
        {
            if (_currentOperation != null)
            {
                // Removing the handler means an operation instance that is queued again subscribes
                // only once and reports an error only once.
                _currentOperation.OnErroredAsync -= ErroredAsync;
            }

            int operationQueueCount = _operationQueue.Count;
            int result;

            if (0 < operationQueueCount)
            {
                // Each queued operation adds one level of CmnStartAsync/SucceededAsync calls.
                result = await CmnStartAsync();
            }
            else
            {
                // Run state is cleared only after the queue is empty, which lets the next
                // StartAsync pass CheckStatus.
                _isStarting = false;
                _currentOperation = null;

                result = OperationStartSucceeded;
            }

            return result;
        }


        /// <summary>
        /// Operationを実行する前にエラーが起こらないかをチェックする
        /// </summary>
        int CheckStatus()
        {
            // Checks are made in order: a run in progress first, then an empty queue, then success
            // (0).
            return (_isStarting)
                ? ErrorCodeOperationAlreadyStarted
                : (_operationQueue.Count == 0)
                    ? ErrorCodeNo_operationQueue
                    : OperationStartSucceeded;
        }

        #endregion
    }
}
