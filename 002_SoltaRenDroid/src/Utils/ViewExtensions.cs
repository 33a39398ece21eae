using Android.Views;

namespace SoltaRen.Droid.Utils
{
    /// <summary>
    /// View helpers written as extensions: <c>_title.CleanupView()</c> is <see cref="Util.CleanupView(View)"/>.
    /// </summary>
    public static class ViewExtensions
    {
        public static void CleanupView(this View v)
        {
            Util.CleanupView(v);
        }
    }
}
