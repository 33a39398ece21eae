/*
 * Turns a server reply into a RestResult and chooses between the success and error paths for the
 * operations that derive from this class. ParseJsonAsync deserializes the body, and OnPostExecute
 * reads its Result field. "0" calls Success; any other value builds a message with
 * CreateErrorMessage and passes it to Error. OperationId is the shared state that decides which
 * messages are chosen, both for HTTP 401 responses and for server error codes.
 */
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GarteLix.Network
{
    /// <summary>
    /// Web API通信の基底クラス。（HCM用）
    /// </summary>
    public abstract class FENNETORestOperation : RestOperation
    {
        /// <summary>
        /// デバッグビルドログ。
        /// </summary>
        public const bool IsDebugLog = false;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public FENNETORestOperation()
        { }

        /// <summary>
        /// API通信の結果のJSONオブジェクトをMapperと共通パターンのRestResultクラスにパースする。
        /// </summary>
        /// <param name="json">API通信の結果のJSONオブジェクト。</param>
        /// <returns><see cref="GarteLix.Network.Model.RestResult"/>のオブジェクト。</returns>
        protected override async Task<Object> ParseJsonAsync(string json)
        {
            // The parsed object is returned untyped, so OnPostExecute has to cast it back to
            // RestResult before using it.
            var restResult = JsonConvert.DeserializeObject<RestResult>(json);
            return restResult;
        }

        /// <summary>
        /// API通信結果を受けての後処理。
        /// </summary>
        /// <param name="obj">post結果の<see cref="GarteLix.Network.Model.RestResult"/>のオブジェクト。</param>
        /// <returns>処理結果。</returns>
        protected override async Task<int> OnPostExecute(object obj)
        {
            // The as cast gives null when obj is null or is not a RestResult; in that case neither
            // Success nor Error runs.
            RestResult result = obj as RestResult;
            if (result != null)
            {
                // A switch on a null string goes to the default label, so a missing Result value
                // is treated as an error.
                switch (result.Result)
                {
                    case "0":
                        // 正常終了
                        return await Success();
                    // "1", together with any value other than "0", takes the error path.
                    case "1":
                    default:
                        // エラー終了
                        var errorMessage = CreateErrorMessage(result.Errors);
                        return await Error(errorMessage); // 注意：ダイアログ表示でなく後継の処理でエラーメッセージを表示する場合
                }
            }
            // -1 is returned only when the posted object could not be used as a RestResult.
            return -1;
        }

        /// <summary>
        /// HTTPステータス エラーメッセージを作成する。
        /// </summary>        
        /// <param name="httpStatusCode">HTTPステータスコード。</param>
        /// <returns>HTTPステータス エラーメッセージ。</returns>
        protected override string CreateStatusErrorMessage(HttpStatusCode httpStatusCode)
        {
            // For 401, the two login operations (ids 114 and 1) show the wrong-password text, and
            // every other operation gets an empty message.
            if (httpStatusCode == HttpStatusCode.Unauthorized)
            {
                if (OperationIds.SoltaRenLogin == OperationId || OperationIds.CommonLogin == OperationId)   // Reman共通ログイン
                {
                    return SoltaRen.Resx.AppResources.Common_DialogMsg_PasswordIsIncorrect;
                }
                else
                {
                    return string.Empty;
                }
            }

            // Status codes other than 401 keep the base class message.
            return base.CreateStatusErrorMessage(httpStatusCode);
        }

        /// <summary>
        /// エラーメッセージを作成する。
        /// </summary>
        /// <param name="errors">エラー情報(リスト)。</param>
        /// <returns>エラーメッセージ。</returns>
        private string CreateErrorMessage(RestResult.Error[] errors)
        {
            // An empty error array gives an empty message, without the "ID:" header added at the
            // end.
            if (errors.Length == 0)
            {
                return string.Empty;
            }

            var stringBuilder = new StringBuilder();
            foreach (var error in errors)
            {
                // For operation 129, specific code and item pairs map to their own resource
                // messages. The first error that matches returns at once and ends the loop. Items
                // are compared as exact whole strings, so "RemovalPartsDt, InstallPartsDt" needs
                // the space after the comma. For example, Code "E3" with Item "InstallPartsDt"
                // returns the E3_InstallPartsDt message, while "E3" with any other item falls
                // through to the general checks below.
                if (OperationIds.SoltaRenRemanInstallPartsReportRegistration == OperationId)   // Reman共通取付部品検査報告書登録
                {
                    if (error.Code.Equals(ErrorCodes.RequireNonInput))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E1;
                    }
                    if (error.Code.Equals(ErrorCodes.FormatDifference)
                        && "RemovalPartsDt".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E3_RemovalPartsDt;
                    }
                    if (error.Code.Equals(ErrorCodes.FormatDifference)
                        && "InstallPartsDt".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E3_InstallPartsDt;
                    }
                    if (error.Code.Equals(ErrorCodes.NumericalRange))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E4;
                    }
                    if (error.Code.Equals(ErrorCodes.ReferenceAuthority))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E5;
                    }
                    if (error.Code.Equals(ErrorCodes.NoTargetData)
                        && "ReportNo".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E8_ReportNo;
                    }
                    if (error.Code.Equals(ErrorCodes.NoTargetData)
                        && "Model,SerialNo,Pinvin".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E8_ModelSerialNoPinVin;
                    }
                    if (error.Code.Equals(ErrorCodes.NoTargetData)
                        && "UnitCd".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E8_UnitCd;
                    }
                    if (error.Code.Equals(ErrorCodes.DateCode)
                        && "RemovalPartsDt, InstallPartsDt".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E20_RemovalPartsDtInstallPartsDt;
                    }
                    if (error.Code.Equals(ErrorCodes.DateCode)
                        && "InstallPartsDt".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E20_InstallPartsDt;
                    }
                    if (error.Code.Equals(ErrorCodes.MatchError))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E30;
                    }
                    if (error.Code.Equals(ErrorCodes.NoChangeError)
                        && "Model,SerialNo,UnitCd".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E31_ModelSerialNoUnitCd;
                    }
                    if (error.Code.Equals(ErrorCodes.NoChangeError)
                        && "InstallPartsNo,InstallPartsSerialNo".Equals(error.Item))
                    {
                        return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Operation_81_Error_E31_InstallPartsNoInstallPartsSerialNo;
                    }
                }

                // This check and the ones after it apply to every operation, including 129 when
                // none of its own cases matched.
                if (error.Code.Equals(ErrorCodes.NoTargetData)
                    && "ReportNo,ReportType,FactoryManageNo".Equals(error.Item))
                {
                    return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Error_NoData;
                }

                // Any E4 error, and any E8 error whose Item is not exactly
                // "Model,SerialNo,Pinvin", gets the combined E4/E8 message. As a result, the E8
                // check below is reached only for that exact item.
                if (error.Code.Equals(ErrorCodes.NumericalRange)
                    || (error.Code.Equals(ErrorCodes.NoTargetData)
                    && !"Model,SerialNo,Pinvin".Equals(error.Item)))
                {
                    return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Error_E4E8;                    
                }

                if (error.Code.Equals(ErrorCodes.NoTargetData)
                    && error.Item.Equals("Model,SerialNo,Pinvin"))
                {
                    return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Error_E8;
                }

                // E25 is mapped for every operation. E1, E2 and the other codes not listed here
                // fall through to the generic text.
                if (error.Code.Equals(ErrorCodes.EditAuthority))
                {
                    return SoltaRen.Network.Resx.AppResources.Common_DialogMsg_Error_E25;
                }

                // Errors are separated by a blank line, and there is no separator before the first
                // one.
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append("\n\n");
                }

                // An error with no special case adds its code, then its message and item, each on
                // its own line when present. If a later error matches a special case, the text
                // built so far is discarded and only that special message is returned.
                stringBuilder.Append(error.Code);
                if (!string.IsNullOrEmpty(error.Message))
                {
                    stringBuilder.Append("\n");
                    stringBuilder.Append(error.Message);
                }
                if (!string.IsNullOrEmpty(error.Item))
                {
                    stringBuilder.Append("\n");
                    stringBuilder.Append(error.Item);
                }
            }

            // The builder is reused. Its text is saved first, then the builder is cleared so the
            // operation id can be put in front.
            var s = stringBuilder.ToString();

            stringBuilder.Length = 0;
            stringBuilder.Append("ID:");
            stringBuilder.Append(OperationId);
            stringBuilder.Append("\n\n");
            // Example: OperationId 97 with one error, Code "E2", Message "too long", Item
            // "ReportNo", gives "ID:97\n\nE2\ntoo long\nReportNo".
            stringBuilder.Append(s);

            return stringBuilder.ToString();
        }
    }
}
