/*
 * A 24-hour date-time pattern. In .NET formatting, '/' and ':' take the current culture's
 * separators.
 */
namespace GarteLix.Common
{
    public static class StringFormats
    {
        public const string yyyyMMdd_HHmmss = "yyyy/MM/dd HH:mm:ss";
    }
}
