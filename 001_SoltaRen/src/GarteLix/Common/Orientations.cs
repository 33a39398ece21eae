/*
 * Image orientation codes. Undefined is 0 and Normal is 1, and the three rotations use 6, 3 and 8,
 * which are not in sequence.
 */
namespace GarteLix.Common
{
    public static class Orientations
    {
        public const int Undefined = 0;
        public const int Normal = 1;
        public const int Rotate90 = 6;
        public const int Rotate180 = 3;
        public const int Rotate270 = 8;
    }
}
