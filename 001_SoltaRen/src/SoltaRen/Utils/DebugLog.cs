namespace SoltaRen.Utils
{
    /// <summary>
    /// Android-style debug output.
    /// </summary>
    public static class DebugLog
    {
        public static void d(string msg)
        {
            System.Diagnostics.Debug.WriteLine(msg);
        }
    }
}
