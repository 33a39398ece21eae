/*
 * Aliases DialogCreator's dialog ids under the names that the login, core report and picture pages
 * use. Two values are not DialogCreator ids: None (0), which ConnectionSuccess shares, and
 * RemoteLoginUserId, a RestManager error code. Several names share one value, for example
 * ErrorApi401 and Session_Timedout_4105, which both take DialogIdPasswordIsIncorrect. Because the
 * values repeat, one switch statement cannot use both of those names as case labels.
 */
using SoltaRen.Utils;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Dialog ids of the login, core report and picture pages. They are other names for the ids
    /// Utils.DialogCreator shows, so each takes DialogCreator's value.
    /// </summary>
    public static class DialogId
    {
        /// <summary>"No dialog": ValidateSaveReport found nothing, CheckLogin may go online.</summary>
        public const int None = 0;
        /// <summary>
        /// Same value as None, so a check that returns 0 means both "connected" and "no dialog".
        /// </summary>
        public const int ConnectionSuccess = None;

        /// <summary>Not a dialog: the StartAsync code of an expired refresh token, after which dialog 4 is shown.</summary>
        public const int RemoteLoginUserId = GarteLix.Network.RestManager.ErrorCodeInvalidRefreshToken;

        public const int LoginOnlineComm = DialogCreator.DialogIdAskOfflineMode;
        public const int CommonNotLoginAtOffLine = DialogCreator.DialogIdShouldConnectNetwork;
        public const int OtherCompanyLogin = DialogCreator.DialogIdLoginAuthenticationNgSystemPriviledge;
        public const int VersionWaringInLogin = DialogCreator.DialogIdNewVersionAvailable;
        public const int ErrorApi401 = DialogCreator.DialogIdPasswordIsIncorrect;
        public const int PictureBackPressed = DialogCreator.DialogIdAskSaveEditedPicture;

        /// <summary>
        /// The numbers in these names are only names; each value is DialogCreator's id, not the
        /// number shown.
        /// </summary>
        public const int Request_4104 = DialogCreator.DialogIdAskLogin;
        public const int Session_Timedout_4105 = DialogCreator.DialogIdPasswordIsIncorrect;
        /// <summary>
        /// Shares its id with DialogConstants.UnableToLink.
        /// </summary>
        public const int Err_4353 = DialogCreator.DialogIdOfflineModeCanNotSendReport;
        public const int Confirm_16385 = DialogCreator.DialogIdDeleteReport;
        public const int Confirm_16386 = DialogCreator.DialogIdSaveReport;
        public const int Confirm_16388 = DialogCreator.DialogIdTemporarySaveReport;
        public const int Err_16389 = DialogCreator.DialogIdFailureSaveReportToLocal;
        /// <summary>
        /// This is the only entry here for the list-size warning; the other Confirm, Request and
        /// Required entries mirror DialogConstants entries.
        /// </summary>
        public const int Warning_16391 = DialogCreator.DialogIdOverMaxOtherPartsListSize;
        public const int Confirm_16392 = DialogCreator.DialogIdAskDiscardChanges;
        public const int Request_16641 = DialogCreator.DialogIdSaveValidationRequire;
        public const int Request_16642 = DialogCreator.DialogIdSaveVaridationRequiredLeastThanPartsData;
        public const int Request_16643 = DialogCreator.DialogIdSaveValidationReturnReman;
        public const int Required_16644 = DialogCreator.DialogIdValidationRequireOperatingTime;
        public const int Request_16645 = DialogCreator.DialogIdSaveValidationPartsData;
        public const int Request_16646 = DialogCreator.DialogIdSaveValidationCoreProductCdData;
        public const int Request_16647 = DialogCreator.DialogIdSaveValidationDeliveryData;
        public const int Request_16648 = DialogCreator.DialogIdSaveValidationFIRNoData;
        public const int Required_16657 = DialogCreator.DialogIdSaveValidationCoreProductCd;
        public const int Request_16658 = DialogCreator.DialogIdSaveValidationPartsNo;
    }
}
