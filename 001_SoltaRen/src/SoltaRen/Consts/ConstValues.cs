namespace SoltaRen.Consts
{
    /// <summary>
    /// Values of the help manual's file handling.
    /// </summary>
    public static class ConstValues
    {
        /// <summary>Results of IApplicationUtil.OpenPdf.</summary>
        public const int ReturnErrorFileNotFound = AppConstants.FileOpenFailueFileNoExists;
        public const int ReturnErrorNothingApplicationFound = AppConstants.FileOpenFailueApplicationNoExists;

        /// <summary>
        /// Folder the manual is saved to; OpenPdf with no folder looks in this one.
        /// </summary>
        public const string UserDir = "GarteLix";
    }
}
