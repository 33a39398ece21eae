namespace SoltaRen.Droid.Utils
{
    /// <summary>
    /// Named flag words for <see cref="Drawer.DrawImage(Android.Graphics.Canvas, Android.Graphics.Bitmap, int, float, float)"/>.
    /// </summary>
    public static class DrawParameters
    {
        /// <summary>The point of the image that is placed at the given x and y.</summary>
        public static class Anchor
        {
            public const int Center = Drawer.PivotCenter;
            public const int TopLeft = Drawer.PivotLeftTop;
        }
    }
}
