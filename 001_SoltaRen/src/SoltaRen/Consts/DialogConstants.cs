/*
 * Gives the disassembly report page its own names for DialogCreator's dialog ids. Each is a
 * constant equal to DialogCreator's value, so comparing a dialog result against one of these
 * compares against DialogCreator's id itself. Several ids here are also aliased in DialogId and
 * DialogManager under other names.
 */
using SoltaRen.Utils;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Dialog ids of the disassembly report page, other names for Utils.DialogCreator's ids.
    /// </summary>
    public static class DialogConstants
    {
        public const int ConfirmBackPage = DialogCreator.DialogIdAskDiscardChanges;
        /// <summary>
        /// The name speaks of logout, but the value is DialogCreator's ask-login id, the same one
        /// DialogManager.LoginConfirmDialogId and DialogId.Request_4104 use.
        /// </summary>
        public const int TemporarySaveReportAfterLogout = DialogCreator.DialogIdAskLogin;
        public const int ReportTemporarySaveError = DialogCreator.DialogIdFailureSaveReportToLocal;
        public const int ReportTemporarySave = DialogCreator.DialogIdTemporarySaveReport;
        public const int ReportSave = DialogCreator.DialogIdSaveReport;
        public const int ReportDelete = DialogCreator.DialogIdDeleteReport;
        public const int UnableToLink = DialogCreator.DialogIdOfflineModeCanNotSendReport;
        public const int CaptureGallerySelect = DialogCreator.DialogIdCameraOrGallery;
        /// <summary>
        /// The seat-number and core-type errors use two different ids (CoreProductCd and
        /// CoreProductCdData), matching DialogId.Required_16657 and Request_16646.
        /// </summary>
        public const int ReportSaveErrorSeatNumber = DialogCreator.DialogIdSaveValidationCoreProductCd;
        public const int ReportSaveErrorNoPart = DialogCreator.DialogIdSaveVaridationRequiredLeastThanPartsData;
        public const int ReportSaveErrorPartsStatus = DialogCreator.DialogIdSaveValidationRemanParts;
        /// <summary>
        /// Maps to DialogIdSaveValidationRequire, as DialogId.Request_16641 does.
        /// </summary>
        public const int ReportPinModelSerialError = DialogCreator.DialogIdSaveValidationRequire;
        public const int ReportOperatingTimeError = DialogCreator.DialogIdValidationRequireOperatingTime;
        public const int ReportInspectionCoreType = DialogCreator.DialogIdSaveValidationCoreProductCdData;
        /// <summary>
        /// "NoParts" and "NoPart" above differ in one letter but map to different ids: PartsData
        /// here, RequiredLeastThanPartsData above.
        /// </summary>
        public const int ReportSaveErrorNoParts = DialogCreator.DialogIdSaveValidationPartsData;
        public const int ReportPartsNumberNull = DialogCreator.DialogIdSaveValidationPartsNo;
        public const int ReportSaveErrorOrderNumber = DialogCreator.DialogIdSaveValidationDeliveryData;
    }
}
