namespace GarteLix.Common
{
    public static class DirectoryNames
    {
        public const string GarteLix = "GarteLix";
        /// <summary>
        /// Nested under GarteLix and written with a forward slash as the separator.
        /// </summary>
        public const string Report = "GarteLix/Report";
    }
}
