/*
 * Two-digit text codes, kept as strings so the leading zero stays.
 */
namespace SoltaRen.Common
{
    public static class CoreCodes
    {
        public const string inprovement = "09";
        public const string other = "99";
    }
}
