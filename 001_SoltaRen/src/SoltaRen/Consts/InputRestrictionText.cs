namespace SoltaRen.Consts
{
    /// <summary>
    /// Checks on scanned or typed text.
    /// </summary>
    public static class InputRestrictionText
    {
        /// <summary>
        /// True when the text contains a slash, i.e. it is a URL rather than a plain PIN.
        /// </summary>
        public static bool SlashCheck(string text)
        {
            return !string.IsNullOrEmpty(text) && text.Contains("/");
        }

        /// <summary>
        /// Text of an input as it is committed. Only an input that names its item is restricted:
        /// its surrounding blanks are cut off; without an item the text is kept as typed.
        /// </summary>
        public static string Restricyion(string item, string text)
        {
            if (string.IsNullOrEmpty(item) || text == null)
            {
                return text;
            }
            return text.Trim();
        }
    }
}
