/*
 * Fixed file names: a dot-prefixed CrushLog name and the help manual PDF.
 */
namespace GarteLix.Common
{
    public static class FileNames
    {
        public const string CrushLog = ".CrushLog";
        public const string ShotHelpManual = "SoltaRen_HelpManual.pdf";
    }
}
