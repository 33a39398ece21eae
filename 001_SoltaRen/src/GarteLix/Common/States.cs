/*
 * Integer codes for three flag pairs: deleted, visibility and display. Every pair reuses 0 and 1,
 * so the number alone does not tell which flag it belongs to.
 */
namespace GarteLix.Common
{
    public static class States
    {
        public const int NotDeleted = 0;
        public const int Deleted = 1;

        public const int Visible = 0;
        public const int Invisible = 1;

        public const int NotDisplay = 0;
        public const int Display = 1;
    }
}
