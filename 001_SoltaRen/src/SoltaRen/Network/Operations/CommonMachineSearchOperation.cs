/*
 * Builds the machine search query once, in the constructor, from one of three identifier choices,
 * and Uri joins the server address, the entry point and that query. ParseJsonAsync turns the reply
 * into a Result. Only when the result code is "0" does it await the OnDataLoadedAsync handlers
 * with the machine list. It then drops every subscription, so handlers run at most once per
 * instance.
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
    /// 機械情報検索 Operation
    /// </summary>
    public class CommonMachineSearchOperation : FENNETORestOperation
    {
        public delegate Task DataLoadedAsync(IList<ResponseModelCommonMachineSearch.Data> elements);
        public event DataLoadedAsync OnDataLoadedAsync;

        /// <summary>
        /// リクエスト bind parameters
        /// </summary>
        string Parameters { get; }

        /// <summary>
        /// デバッグ用ログを表示フラグ
        /// </summary>
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// Static, so every instance shares one buffer. Each constructor clears it first, and
        /// Parameters keeps its own string from ToString, so a later instance reusing the buffer
        /// does not change a query already built.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        protected override string Tag
        {
            get
            {
                return "CommonMachineSearchOperation";
            }
        }

        protected override string EntryPoint
        {
            get
            {
                return "/Common_Machine_Search";
            }
        }

        /// <summary>
        /// Read on each access, so it uses the ServerAddress RestManager holds at that moment. With
        /// no identifier given, Parameters is empty and the URI ends at "/Common_Machine_Search".
        /// </summary>
        protected override string Uri { get
            {
                return RestManager.GetInstance().ServerAddress + EntryPoint + Parameters;
            }
        }

        /// <summary>
        /// Each operation class returns its own fixed number: this one 17, the delivery search 120,
        /// the report search 119.
        /// </summary>
        protected internal override int OperationId
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// 機械情報検索
        /// </summary>
        /// <param name="args"></param>
        public CommonMachineSearchOperation(Args args)
        {
            // Needed because the shared buffer still holds whatever the previous instance built.
            StrBuilder.Length = 0;
            // The choices are tried in order: Model with Serial, then Pin, then Sticker. A Model
            // without a Serial, or the reverse, is skipped and the next choice is tried. Example:
            // Model "A", Serial "1 2" and Pin "P" give "?Model=A&SerialNo=1%202", and the Pin is
            // not sent.
            if (!string.IsNullOrEmpty(args.Model) && !string.IsNullOrEmpty(args.Serial))
            {
                StrBuilder.Append("?Model=");
                // Model and PIN are appended as given; the serial and the sticker are URL-encoded,
                // so a value holding "&", "#" or a space stays one parameter.
                StrBuilder.Append(args.Model);
                StrBuilder.Append("&SerialNo=");
                StrBuilder.Append(System.Uri.EscapeDataString(args.Serial));
                Parameters = StrBuilder.ToString();

                if (IsDebugLog)
                {
                    System.Diagnostics.Debug.WriteLine(Parameters);
                }
            }
            else if (!string.IsNullOrEmpty(args.Pin))
            {
                StrBuilder.Append("?Pinvin=");
                StrBuilder.Append(args.Pin);

                Parameters = StrBuilder.ToString();

                if (IsDebugLog)
                {
                    System.Diagnostics.Debug.WriteLine(Parameters);
                }
            }
            else if (!string.IsNullOrEmpty(args.Sticker))
            {
                StrBuilder.Append("?Sticker=");
                StrBuilder.Append(System.Uri.EscapeDataString(args.Sticker));

                Parameters = StrBuilder.ToString();

                if (IsDebugLog)
                {
                    System.Diagnostics.Debug.WriteLine(Parameters);
                }
            }else{
                // No choice is set, so the just-cleared buffer gives an empty string rather than
                // null.
                Parameters = StrBuilder.ToString();
            }
        }

        /// <summary>
        /// ヘッダー設定
        /// </summary>
        /// <returns></returns>
        protected override AuthenticationHeaderValue GetAuthentication()
        {
            // The token is read from RestManager on each call, so the header carries the token
            // current at send time.
            return new AuthenticationHeaderValue("Bearer", RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(json);
            }
            var res = JsonConvert.DeserializeObject<Result>(json);
            // Any code other than "0", a null code included, counts as failure. The handlers are
            // dropped uncalled and the Result is still returned.
            if (!string.Equals(res.Result, "0"))
            {
                OnDataLoadedAsync = null;
                //処理エラー時はコールバックを使用しない（エラーメッセージの表示を通常どおりに行う）
                return res;
            }
            if (IsDebugLog)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("NumOfElements={0}", res.Value.Machines.Length));
            }
            if (OnDataLoadedAsync != null)
            {
                var output = res.Value.Machines;
                await OnDataLoadedAsync(output);
            }
            // Cleared on the success path too, so parsing again on this instance notifies no one.
            OnDataLoadedAsync = null;
            return res;
        }

        public class Args
        {
            public readonly string Model;
            public readonly string Serial;
            public readonly string Pin;
            public readonly string Sticker;

            /// <summary>
            /// Private, so Args can be made only through Builder.Build, which copies the builder's
            /// values. Unset values stay null, which the constructor treats like empty.
            /// </summary>
            private Args(Builder builder)
            {
                Model = builder.Model;
                Serial = builder.Serial;
                Pin = builder.Pin;
                Sticker = builder.Sticker;
            }

            /// <summary>
            /// 生成クラス
            /// </summary>
            public class Builder
            {
                /// <summary>
                /// 機種
                /// </summary>
                public string Model { get; private set; }

                /// <summary>
                /// 機番
                /// </summary>
                public string Serial { get; private set; }

                /// <summary>
                /// Pin
                /// </summary>
                public string Pin { get; private set; }

                /// <summary>
                /// ステッカー
                /// </summary>
                public string Sticker { get; private set; }

                /// <summary>
                /// 機種
                /// </summary>
                /// <param name="model">機種</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetModel(string model)
                {
                    // Each setter stores its value and returns the same builder, so calls chain
                    // before Build.
                    Model = model;
                    return this;
                }

                /// <summary>
                /// 機番
                /// </summary>
                /// <param name="serial">機番</param>
                /// <returns></returns>
                public Builder SetSerial(string serial)
                {
                    Serial = serial;
                    return this;
                }

                /// <summary>
                /// PIN
                /// </summary>
                /// <param name="pin">Pin</param>
                /// <returns>ビルダークラス</returns>
                public Builder SetPin(string pin)
                {
                    Pin = pin;
                    return this;
                }

                /// <summary>
                /// ステッカーナンバー
                /// </summary>
                /// <param name="sticker">ステッカーナンバー</param>
                /// <returns></returns>
                public Builder SetSticker(string sticker)
                {
                    Sticker = sticker;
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
        /// Binds RestResultValue to this reply's model so JsonConvert knows which type to create.
        /// </summary>
        private class Result : RestResultValue<ResponseModelCommonMachineSearch>
        {
        }
    }
}
