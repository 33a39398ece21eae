using SoltaRen.Utils;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Dialog ids of the search pages, other names for Utils.DialogCreator's ids.
    /// </summary>
    public static class PageDialogMessageType
    {
        /// <summary>The refresh token expired (StartAsync returned 0x9991): log in again.</summary>
        public const int RANT0004Error = DialogCreator.DialogIdInvalidRefreshToken;
        public const int ScanQrSearchNotFoundInfo = DialogCreator.DialogIdSearchByQrCodeNoMachineExists;
        /// <summary>A scanned URL without a machine ID names no machine either.</summary>
        public const int ScanQrNotAcceptableInfo = DialogCreator.DialogIdSearchByQrCodeNoMachineExists;
    }
}
