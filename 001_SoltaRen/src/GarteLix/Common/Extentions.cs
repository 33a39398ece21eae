/*
 * File extensions with no leading dot, one for JPEG and one for Excel files.
 */
namespace GarteLix.Common
{
    public static class Extentions
    {
        public const string Jpeg = "jpg";
        public const string Excel = "xls";
    }
}
