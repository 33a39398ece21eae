/*
 * MIME type strings for PDF, HTML, JSON and generic binary stream content.
 */
namespace GarteLix.Common
{
    public static class Mimes
    {
        public const string Pdf = "application/pdf";
        public const string Html = "text/html";
        public const string Json = "application/json";
        public const string Stream = "application/octet-stream";
    }
}
