using SoltaRen.Utils;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Dialog ids of the report list and the side menu, other names for Utils.DialogCreator's ids.
    /// </summary>
    public static class DialogManager
    {
        public const int LoginConfirmDialogId = DialogCreator.DialogIdAskLogin;
        public const int LogoutConfirmationDialogId = DialogCreator.DialogIdLogout;
        public const int DialogIdCmnManualDownloadConfim = DialogCreator.DialogIdAskManualDownload;
        public const int DialogIdCmnManualDownload = DialogCreator.DialogIdResultManualDownload;
        public const int DialogIdManualNotFound = DialogCreator.DialogIdHelpManualNoExists;
        public const int DialogIdCantOpenManual = DialogCreator.DialogIdNoInstalledPdfApplication;
        public const int DialogIdErrorConnectionFailed = DialogCreator.DialogIdNotConnectNetWork;
        /// <summary>An unauthorized answer: the user has to log in again.</summary>
        public const int DialogIdNotAuthority = DialogCreator.DialogIdInvalidRefreshToken;
        public const int DialogIdSuggestInitUpdate = DialogCreator.DilaogIdNotifySuggestDataUpdateByHeldMachineAll;
        public const int DialogIdSuggestCompleteUpdate = DialogCreator.DialogIdLoadSuggestDataResult;

        /// <summary>Not an id: the result of the positive button.</summary>
        public const int DialogIdSuggestInitUpdateOK = DialogCreator.Positive;
    }
}
