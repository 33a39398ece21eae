/*
 * Shows alerts and action sheets through Prism's IPageDialogService, taking every title, message
 * and button label from AppResources and choosing them by an integer dialog id. Callers pass one
 * of the public id constants to ShowDialog. It picks the strings for that id, awaits the user's
 * tap and turns the service's bool answer into an int code. ShowActionSheet does the same for
 * action sheets and returns the index of the chosen item or a negative code. All members are
 * static and nothing here holds mutable state, so the only thing a call needs is a live dialog
 * service; the return codes share one int space with the dialog ids.
 */
namespace SoltaRen.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;

    using Xamarin;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Prism;
    using Prism.Mvvm;
    using Prism.Navigation;
    using Prism.Services;
    using Prism.Events;

    using Newtonsoft.Json;

    using SoltaRen.Resx;

    /// <summary>
    /// Has only const and static members, so it is used through the type name; creating an instance
    /// gives no extra behavior. In the shared int space of codes and ids, Positive and
    /// DialogIdExitApplication are both 1, and Negative and Cancel are both -1, which is what lets
    /// ShowDialog build its answer from id constants.
    /// </summary>
    public sealed class DialogCreator
    {
        #region dialog_button

        /// <summary>
        /// Button Negative
        /// </summary>
        public const int Negative = -1;

        /// <summary>
        /// Button Neutral
        /// </summary>
        public const int Neutral = 0;

        /// <summary>
        /// Button Positive
        /// </summary>
        public const int Positive = 0x00000001;

        #endregion

        #region actionsheet_button

            /// <summary>
            /// ShowActionSheet returns this when it gets a null item array, before any sheet is
            /// shown; it is negative so it can never be mistaken for an item index.
            /// </summary>
            public const int Error = -3;
            /// <summary>
            /// ShowActionSheet returns this when the tapped text equals the destroy label it passed
            /// to the service; that label is set for no dialog id.
            /// </summary>
            public const int Destroy = -2;

        #endregion

        #region dialog_id

        /// <summary>
        /// ShowDialog returns this for a false answer, for an id with no case, and for OK-only
        /// cases that leave the switch by break. ShowActionSheet returns it for a cancel tap or for
        /// an answer that matches no item. It has the same value as Negative.
        /// </summary>
        public const int Cancel = -1;

        /// <summary>
        /// Dialog Exit Application
        /// </summary>
        public const int DialogIdExitApplication = 1;
        /// <summary>
        /// Dialog LocationDisabled
        /// </summary>
        public const int DialogIdLocationDisabled = 2;
        /// <summary>
        /// Dialog LocationNotAvailabled
        /// </summary>
        public const int DialogIdLocationNotAvailabled = 3;
        /// <summary>
        /// Dialog Invalid RefreshToken
        /// </summary>
        public const int DialogIdInvalidRefreshToken = 4;
        /// <summary>
        /// Dialog ResultSavePhoto
        /// </summary>
        public const int DialogIdResultSavePhoto = 5;
        /// <summary>
        /// DilaogIdNotifySuggestDataUpdate
        /// </summary>
        public const int DilaogIdNotifySuggestDataUpdate = 6;
        /// <summary>
        /// DilaogIdNotifySuggestDataUpdateByHeldMachineAll
        /// </summary>
        public const int DilaogIdNotifySuggestDataUpdateByHeldMachineAll = 7;
        /// <summary>
        /// Dialog AskSavePhoto
        /// </summary>
        public const int DialogIdAskSavePhoto = 8;
        /// <summary>
        /// Dialog AskOfflineMode
        /// </summary>
        public const int DialogIdAskOfflineMode = 4097;
        /// <summary>
        /// Dialog ShouldConnectNetwork
        /// </summary>
        public const int DialogIdShouldConnectNetwork = 4098;
        /// <summary>
        /// Dialog ContainsInvalidateCharacterGesIdOrPassword
        /// </summary>
        public const int DialogIdContainsInvalidateCharacterGesIdOrPassword = 4099;
        /// <summary>
        /// Dialog AskLoginWithSuggestDataLoading
        /// </summary>
        public const int DialogIdAskLoginWithSuggestDataLoading = 4100;
        /// <summary>
        /// Dialog LoginAuthenticationNG
        /// </summary>
        public const int DialogIdLoginAuthenticationNG = 4101;
        /// <summary>
        /// Dialog LoginAuthenticationExpiringClose
        /// </summary>
        public const int DialogIdLoginAuthenticationExpiringClose = 4102;
        /// <summary>
        /// Dialog LoginAuthenticationDisagree
        /// </summary>
        public const int DialogIdLoginGarteLixDisagree = 4103;
        /// <summary>
        /// Dialog AskLogin
        /// </summary>
        public const int DialogIdAskLogin = 4104;
        /// <summary>
        /// Dialog PasswordIsIncorrect
        /// </summary>
        public const int DialogIdPasswordIsIncorrect = 4105;
        /// <summary>
        /// Dialog LoginAuthenticationNgSystemPriviledge
        /// </summary>
        public const int DialogIdLoginAuthenticationNgSystemPriviledge = 4112;
        /// <summary>
        /// Dialog NewVersionAvailable
        /// </summary>
        public const int DialogIdNewVersionAvailable = 4113;
        /// <summary>
        /// Dialog OfflineModeCanNotSendReport
        /// </summary>
        public const int DialogIdOfflineModeCanNotSendReport = 4353;
        /// <summary>
        /// Dialog Logout
        /// </summary>
        public const int DialogIdLogout = 8193;
        /// <summary>
        /// Dialog AskManualDownload
        /// </summary>
        public const int DialogIdAskManualDownload = 8194;
        /// <summary>
        /// Dialog ResultManualDownload
        /// </summary>
        public const int DialogIdResultManualDownload = 8195;
        /// <summary>
        /// Dialog HelpManualNoExists
        /// </summary>
        public const int DialogIdHelpManualNoExists = 8196;
        /// <summary>
        /// Dialog NoInstalledPdfApplication
        /// </summary>
        public const int DialogIdNoInstalledPdfApplication = 8197;

        /// <summary>
        /// Dialog LoadSuggestDataResult
        /// </summary>
        public const int DialogIdLoadSuggestDataResult = 8449;
        /// <summary>
        /// Dialog NotConnectNetWork
        /// </summary>
        public const int DialogIdNotConnectNetWork = 12545;
        /// <summary>
        /// Dialog DeleteReport
        /// </summary>
        public const int DialogIdDeleteReport = 16385;  
        /// <summary>
        /// Dialog SaveReport
        /// </summary>
        public const int DialogIdSaveReport = 16386;
        /// <summary>
        /// Dialog OverMaxPartsListSize
        /// </summary>
        public const int DialogIdOverMaxPartsListSize = 16387;
        /// <summary>
        /// Dialog TemporarySaveReport
        /// </summary>
        public const int DialogIdTemporarySaveReport = 16388;
        /// <summary>
        /// Dialog FailureSaveReportToLocal
        /// </summary>
        public const int DialogIdFailureSaveReportToLocal = 16389;
        /// <summary>
        /// Dialog CompletionOfReportRegistration
        /// </summary>
        public const int DialogIdCompletionOfReportRegistration = 16390;
        /// <summary>
        /// Dialog OverMaxOtherPartsListSize
        /// </summary>
        public const int DialogIdOverMaxOtherPartsListSize = 16391;
        /// <summary>
        /// Dialog AskDiscardChanges
        /// </summary>
        public const int DialogIdAskDiscardChanges = 16392;
        /// <summary>
        /// Dialog CameraOrGallery
        /// </summary>
        public const int DialogIdCameraOrGallery = 16407;
        /// <summary>
        /// Dialog SaveValidationRequire
        /// </summary>
        public const int DialogIdSaveValidationRequire = 16641;
        /// <summary>
        /// Dialog SaveVaridationRequiredLeastThanPartsData
        /// </summary>
        public const int DialogIdSaveVaridationRequiredLeastThanPartsData = 16642;
        /// <summary>
        /// Dialog SaveValidationReturnReman
        /// </summary>
        public const int DialogIdSaveValidationReturnReman = 16643;
        /// <summary>
        /// Dialog SaveValidationOperatingTime
        /// </summary>
        public const int DialogIdValidationRequireOperatingTime = 16644;
        /// <summary>
        /// Dialog SaveValidationPartsData
        /// </summary>
        public const int DialogIdSaveValidationPartsData = 16645;
        /// <summary>
        /// Dialog SaveValidationCoreProductCdData
        /// </summary>
        public const int DialogIdSaveValidationCoreProductCdData = 16646;
        /// <summary>
        /// Dialog SaveValidationDeliveryData
        /// </summary>
        public const int DialogIdSaveValidationDeliveryData = 16647;
        /// <summary>
        /// Dialog SaveValidationFIRNoData
        /// </summary>
        public const int DialogIdSaveValidationFIRNoData = 16648;
        /// <summary>
        /// Dialog SaveValidationRemanParts
        /// </summary>
        public const int DialogIdSaveValidationRemanParts = 16649;
        /// <summary>
        /// Dialog SaveValidationRemanPartsData
        /// </summary>
        public const int DialogIdSaveValidationRemanPartsData = 16656;
        /// <summary>
        /// Dialog SaveValidationCoreProductCd
        /// </summary>
        public const int DialogIdSaveValidationCoreProductCd = 16657;
        /// <summary>
        /// Dialog SaveValidationPartsNo
        /// </summary>
        public const int DialogIdSaveValidationPartsNo = 16658;
        /// <summary>
        /// Dialog SaveValidationFactoryManageNo
        /// </summary>
        public const int DialogIdSaveValidationFactoryManageNo = 16659;
        /// <summary>
        /// Dialog SaveValidationRemoveUnitCd
        /// </summary>
        public const int DialogIdSaveValidationRemoveUnitCd = 16660;
        /// <summary>
        /// Dialog SaveValidationRemovePartsNo
        /// </summary>
        public const int DialogIdSaveValidationRemovePartsNo = 16661;
        /// <summary>
        /// Dialog SaveValidationRemovePartsSerialNumber
        /// </summary>
        public const int DialogIdSaveValidationRemovePartsSerialNumber = 16662;
        /// <summary>
        /// Dialog SaveValidationInstallPartsNo
        /// </summary>
        public const int DialogIdSaveValidationInstallPartsNo = 16663;
        /// <summary>
        /// Dialog SaveValidationInstallPartsSerialNumber
        /// </summary>
        public const int DialogIdSaveValidationInstallPartsSerialNumber = 16664;
        /// <summary>
        /// Dialog AskLeaveGallery
        /// </summary>
        public const int DialogIdAskLeaveGallery = 17153;
        /// <summary>
        /// Dialog DeletePartsInformation
        /// </summary>
        public const int DialogIdDeletePartsInformation = 20481;
        /// <summary>
        /// Dialog DeletePartsInformationResult
        /// </summary>
        public const int DialogIdDeletePartsInformationResult = 20482;
        /// <summary>
        /// Dialog RequiredLeastThanOnePartsDataAtPartsDelete
        /// </summary>
        public const int DialogIdRequiredLeastThanOnePartsDataAtPartsDelete = 20483;
        /// <summary>
        /// Dialog AskSaveEditedPicture
        /// </summary>
        public const int DialogIdAskSaveEditedPicture = 20737;
        /// <summary>
        /// Dialog TermsOfServiceCheckBoxUnChecked
        /// </summary>
        public const int DialogIdTermsOfServiceCheckBoxUnChecked = 24577;
        /// <summary>
        /// Dialog SearchByQrCodeNoMachineExists
        /// </summary>
        public const int DialogIdSearchByQrCodeNoMachineExists = 28673;
        /// <summary>
        /// Dialog SearchByMachineryInformationValidationError
        /// </summary>
        public const int DialogIdSearchByMachineryInformationValidationError = 28674;
        /// <summary>
        /// Dialog SearchByMachineryInformationNoMachineExists
        /// </summary>
        public const int DialogIdSearchByMachineryInformationNoMachineExists = 28675;
        /// <summary>
        /// Dialog DeletePhoto
        /// </summary>
        public const int DialogIdDeletePhoto = 32769;
        /// <summary>
        /// Dialog FailedGetLocationInfo
        /// </summary>
        public const int DialogIdErrorFailedGetLocationInfo = 36865;
        #endregion

        /// <summary>
        /// Each read builds a new dictionary with one entry, keyed by DialogIdExitApplication. Its
        /// delegate shows the same two-button confirm alert as that case in ShowDialog and yields
        /// the raw bool instead of an int code. Looking up any other id with the indexer throws
        /// KeyNotFoundException, as Dictionary does for a missing key.
        /// </summary>
        static Dictionary<int, Func<IPageDialogService, Task<bool>>> AlertAsyncStrategy
        {
            // Nothing is cached, so each read returns a separate dictionary and changes made to
            // one are not seen on the next read.
            get
            {
                // The delegate is only stored here; no alert appears until a caller invokes it
                // with a dialog service.
                return new Dictionary<int, Func<IPageDialogService, Task<bool>>>
                {
                    {
                        DialogIdExitApplication,
                        (service) =>
                            service.DisplayAlertAsync(
                                AppResources.Common_DialogTitle_Confirm,
                                AppResources.SoltaRenDialogMsg_ExitApplication,
                                AppResources.Common_Ok,
                                AppResources.Common_Cancel)
                    },
                };
            }
        }


        /// <summary>
        /// ダイアログを表示する
        /// </summary>
        /// <param name="_pageDialogService">PageDialogServiceクラス</param>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        public async static Task ShowDialog(IPageDialogService _pageDialogService, string title, string message)
        {
            // Only an OK button is passed, so there is no choice to report. The await just holds
            // the caller until the alert is dismissed, and title and message are shown exactly as
            // given, with no lookup in AppResources.
            await _pageDialogService.DisplayAlertAsync(title, message, AppResources.Common_Ok);
        }

        /// <summary>
        /// AlertDialogをダイアログIDで表示する
        /// </summary>
        /// <param name="_pageDialogService">PageDialogService</param>
        /// <param name="dialog_id">ダイアログID</param>
        /// <returns>押されたボタン(1:Positive 0:Neutral -1:Negative)を返す。</returns>
        public async static Task<int> ShowDialog(IPageDialogService _pageDialogService, int dialog_id)
        {
            // Cases that never assign this leave it false, so they end at the final return with
            // -1, as do ids with no matching case.
            bool result = false;

            // Each case picks a title, message and button labels. Cases that pass an accept and a
            // cancel label store the service's bool, which is true for the accept button. Cases
            // that pass only OK either return a code at once or break with result still false.
            switch (dialog_id)
            {
                // Example: the user taps OK, result becomes true and the final line returns 1; a
                // tap on Cancel gives false and -1.
                case DialogIdExitApplication:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_ExitApplication, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // OK-only notice that returns Neutral (0) at once, skipping the bool-to-code
                // mapping at the end.
                case DialogIdLocationDisabled:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_LocationDisabled, AppResources.Common_Ok);
                    return Neutral;
                // Same pattern as the case above: one OK button, then Neutral no matter how the
                // alert is closed.
                case DialogIdLocationNotAvailabled:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_LocationNotAvailable, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice; the method returns 0 once it is dismissed.
                case DialogIdInvalidRefreshToken:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_InvalidRefreshToken, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns 0 after the tap; the message resource takes no
                // format arguments here.
                case DialogIdResultSavePhoto:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_SavePhotoResult , AppResources.Common_Ok);
                    return Neutral;
                // Accept label is Common_Ok and cancel label is Common_No, so OK maps to 1 and No
                // maps to -1.
                case DialogIdAskOfflineMode:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_AskOfflineMode, AppResources.Common_Ok, AppResources.Common_No);
                    break;
                // OK-only notice that returns Neutral (0).
                case DialogIdShouldConnectNetwork:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.CS_DialogMsg_ShouldConnectNetwork, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns Neutral (0) after the user dismisses it.
                case DialogIdContainsInvalidateCharacterGesIdOrPassword:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_InvalidateCharacterGesIdOrPassword, AppResources.Common_Ok);
                    return Neutral;
                // Yes/No prompt: Yes gives true and ends as 1, No ends as -1.
                case DialogIdAskLoginWithSuggestDataLoading:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_AskLoginWithSuggestDataLoading, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // Yes/No prompt whose answer goes through the final mapping: Yes is 1, No is -1.
                case DilaogIdNotifySuggestDataUpdate:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_AskSetHomePosition, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // Yes/No prompt mapped the same way: Yes is 1, No is -1.
                case DilaogIdNotifySuggestDataUpdateByHeldMachineAll:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_AskDownloadHeldMachineAllInfo, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // Yes/No prompt: Yes is 1, No is -1.
                case DialogIdAskSavePhoto:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_AskSavePhoto, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // OK-only notice that returns Neutral (0).
                case DialogIdLoginAuthenticationNG:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_LoginAuthenticationNG, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns Neutral (0).
                case DialogIdLoginAuthenticationExpiringClose:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_LoginAuthenticationExpiringClose, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns Neutral (0).
                case DialogIdLoginGarteLixDisagree:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_LoginGarteLixDisagree, AppResources.Common_Ok);
                    return Neutral;
                // Yes/No prompt: Yes is 1, No is -1.
                case DialogIdAskLogin:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_AskLogin, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // OK-only notice that returns Neutral (0).
                case DialogIdPasswordIsIncorrect:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_PasswordIsIncorrect, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns Neutral (0).
                case DialogIdLoginAuthenticationNgSystemPriviledge:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_LoginAuthenticationNgSystemPriviledge, AppResources.Common_Ok);
                    return Neutral;
                // Yes/No prompt: Yes is 1, No is -1.
                case DialogIdNewVersionAvailable:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_NewVersionAvailable, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // OK-only, but it leaves by break, so the final line maps the untouched false to
                // -1.
                case DialogIdTermsOfServiceCheckBoxUnChecked:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_TermsOfService_CheckBoxUnChecked, AppResources.Common_Ok);
                    break;
                // OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdLogout:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_Logout, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // Yes/No prompt: Yes is 1, No is -1.
                case DialogIdAskManualDownload:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_AskManualDownload, AppResources.Common_Yes, AppResources.Common_No); 
                    break;
                // OK-only notice that returns Positive (1) whatever the user does, so callers get
                // 1 here rather than 0.
                case DialogIdResultManualDownload:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_ResultManualDownload, AppResources.Common_Ok);
                    return Positive;
                // OK-only notice that returns Neutral (0).
                case DialogIdHelpManualNoExists:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_AskManualDownload_NoExists, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice that returns Neutral (0).
                case DialogIdNoInstalledPdfApplication:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_NoInstalledPdfApplication, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice left by break, so it returns -1 after the tap.
                case DialogIdLoadSuggestDataResult:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_LoadSuggestDataResult, AppResources.Common_Ok);
                    break;
                // Uses the Error title instead of Confirm; OK-only and left by break, so it
                // returns -1.
                case DialogIdErrorFailedGetLocationInfo:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Error, AppResources.SoltaRenDialogMsg_FailedGetLoacationInfo, AppResources.Common_Ok);
                    break;
                // Error-titled, OK-only, left by break, so it returns -1.
                case DialogIdNotConnectNetWork:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Error, AppResources.SoltaRenDialogMsg_NetWorkError, AppResources.Common_Ok);
                    break;
                // Uses the Delete title. OK gives 1 and Cancel gives -1.
                case DialogIdDeleteReport:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Delete, AppResources.SoltaRenDialogMsg_DeleteReport, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdSaveReport:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_SaveReport, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdTemporarySaveReport:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_TemporarySaveReport, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // string.Format puts the number 1 into the message text, filling its first
                // placeholder if it has one. The alert is Caution-titled, OK-only and returns -1.
                case DialogIdOverMaxPartsListSize:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Caution, string.Format(AppResources.SoltaRenDialogMsg_OverMaxPatsListSize, 1), AppResources.Common_Ok); 
                    break;
                // Error-titled, OK-only, left by break, so it returns -1.
                case DialogIdFailureSaveReportToLocal:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Error, AppResources.SoltaRenDialogMsg_FailureSaveReportToLocal, AppResources.Common_Ok); 
                    break;
                // OK-only and left by break, so it returns -1 even though no choice is offered.
                case DialogIdCompletionOfReportRegistration:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.DialogMsg_CompletionOfReportRegistration, AppResources.Common_Ok); 
                    break;
                // Same pattern as the parts-list case, with the number 10 formatted into the
                // message. It returns -1 after the tap.
                case DialogIdOverMaxOtherPartsListSize:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Caution, string.Format(AppResources.SoltaRen_DialogMsg_OverMaxOtherPartsListSize, 10), AppResources.Common_Ok);
                    break;
                // Caution-titled Yes/No prompt: Yes is 1, No is -1.
                case DialogIdAskDiscardChanges:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Caution, AppResources.ReportCreate_DialogMsg_AskDiscardChanges, AppResources.Common_Yes, AppResources.Common_No);
                    break;
                // From here down to the reman-parts case, each save-validation case shows a
                // Confirm-titled message with only an OK button and leaves by break. Every one of
                // them returns -1 once dismissed.
                case DialogIdValidationRequireOperatingTime:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.Common_DialogMsg_ValidationRequireOperatingTime, AppResources.Common_Ok);
                    break;
                // The trailing space after the colon has no effect on matching.
                case DialogIdSaveValidationRequire: 
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_Require, AppResources.Common_Ok);
                    break;
                case DialogIdSaveVaridationRequiredLeastThanPartsData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_RequiredLeastThanDisplayPartsData, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationReturnReman:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_ReturnReman, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationPartsData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_PartsData, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationCoreProductCdData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCdData, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationDeliveryData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_DeliveryData, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationFIRNoData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_FIRNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationCoreProductCd:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCd, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationPartsNo:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_PartsNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationFactoryManageNo:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationRemoveUnitCd:
                    // This and the next four cases draw their messages from the
                    // InstalltionReportCreate resource group rather than the SoltaRen group.
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationRemovePartsNo:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationRemovePartsSerialNumber:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsSerialNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationInstallPartsNo:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationInstallPartsSerialNumber:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsSerialNo, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationRemanParts:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_VilidateCheckError_RemanParts, AppResources.Common_Ok);
                    break;
                case DialogIdSaveValidationRemanPartsData:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRen_DialogMsg_ReportSaveValidation_RemanParts, AppResources.Common_Ok);
                    break;
                // OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdAskLeaveGallery:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.DialogMsg_AskLeaveGallery, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // Delete-titled OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdDeletePartsInformation:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Delete, AppResources.SoltaRenDialogMsg_DeletePartsInformation, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // OK-only notice that returns Neutral (0).
                case DialogIdDeletePartsInformationResult:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_DeletePartsInformation_Result, AppResources.Common_Ok);
                    return Neutral;
                // OK-only notice left by break, so it returns -1.
                case DialogIdRequiredLeastThanOnePartsDataAtPartsDelete:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete, AppResources.Common_Ok);
                    break;
                // OK/Cancel prompt: OK is 1, Cancel is -1.
                case DialogIdAskSaveEditedPicture:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Confirm, AppResources.SoltaRenDialogMsg_AskSaveEditedPicture, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // The title comes from Common_SearchResult, not from a dialog-title resource.
                // OK-only, returns -1.
                case DialogIdSearchByQrCodeNoMachineExists:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_SearchResult, AppResources.Common_DialogMsg_NoMachineResult, AppResources.Common_Ok);
                    break;
                // Error-titled, OK-only, returns -1.
                case DialogIdSearchByMachineryInformationValidationError:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Error, AppResources.SoltaRenDialogMsg_SearchByMachineryInformation_ValidationError, AppResources.Common_Ok);
                    break;
                // Shares its message resource with the QR-code case above but uses the Error
                // title. It returns -1.
                case DialogIdSearchByMachineryInformationNoMachineExists:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Error, AppResources.Common_DialogMsg_NoMachineResult, AppResources.Common_Ok);
                    break;
                // Delete-titled OK/Cancel prompt that uses the same message resource as the
                // parts-information delete. OK is 1, Cancel is -1.
                case DialogIdDeletePhoto:
                    result = await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Delete, AppResources.SoltaRenDialogMsg_DeletePartsInformation, AppResources.Common_Ok, AppResources.Common_Cancel);
                    break;
                // Caution-titled, OK-only, left by break, so it returns -1.
                case DialogIdOfflineModeCanNotSendReport:
                    await _pageDialogService.DisplayAlertAsync(AppResources.Common_DialogTitle_Caution, AppResources.Common_DialogMsg_UsageProhibited, AppResources.Common_Ok);
                    break;        
            }

            // Maps the bool through id constants. True gives DialogIdExitApplication, whose value
            // 1 equals Positive, and false gives Cancel, whose value -1 equals Negative, so
            // callers that compare with Positive or Negative get the expected match.
            return result ? DialogCreator.DialogIdExitApplication : DialogCreator.Cancel;
        }

        /// <summary>
        /// Displays the action sheet asynchronous.
        /// </summary>
        /// <returns>選択したindex(-1:Cancel -2:Destroy -3:Error)</returns>
        public async static Task<int> ShowActionSheet(IPageDialogService _pageDialogService, int dialogId)
        {
            // Passes null items, so the three-argument overload reaches its null check and returns
            // Error (-3) without showing a sheet.
            return await ShowActionSheet(_pageDialogService, dialogId , null );
        }

        /// <summary>
        /// Displays the action sheet asynchronous.
        /// </summary>
        /// <returns>選択したindex(-1:Cancel -2:Destroy -3:Error)</returns>
        public async static Task<int> ShowActionSheet(IPageDialogService _pageDialogService,
            int dialogId,
            string[] items)
        {
            // All three labels start as null. The switch fills title and cancel only for the one
            // known id, and destroy is never assigned, so other ids reach the service with null
            // for all three.
            string title = null;
            string cancel = null;
            string destroy = null;

            // Only DialogIdCameraOrGallery gets labels. Any other id, including the ones
            // ShowDialog handles, passes a null title and a null cancel label.
            switch (dialogId)
            {
                case DialogIdCameraOrGallery:
                    title = AppResources.DialogTitle_CameraOrGallery;
                    cancel = AppResources.Common_Cancel;
                    break;
                default:
                    break;
            }

            // Runs after the switch but before any UI, so a null array returns -3 with nothing
            // shown. An empty array passes this check and goes on to the service.
            if (items == null)
            {
                return DialogCreator.Error;
            }

            // The service answers with the text of the tapped button; the checks below turn that
            // text back into a code.
            var result = await _pageDialogService.DisplayActionSheetAsync(title, cancel, destroy, items);
            // The static string.Equals compares null on either side without throwing. The cancel
            // test runs before the item scan, so an item whose text equals the cancel label yields
            // -1, not its index.
            if (string.Equals(cancel, result))
            {
                return DialogCreator.Cancel;
            }
            else if (string.Equals(destroy, result))
            {
                // A match here means the answer equals the destroy label given to the service.
                return DialogCreator.Destroy;
            }

            // A linear scan that returns the first match. With items {"Camera", "Gallery"}, a tap
            // on Gallery returns 1, and when two items share the same text the lower index wins.
            for (int index = 0; index < items.Length; index++)
            {
                if (string.Equals(items[index], result))
                {
                    return index;
                }
            }

            // An answer that matches neither a button label nor any item also reports Cancel (-1).
            return DialogCreator.Cancel;
        }
    }
}
