namespace SoltaRen.Logger
{
    /// <summary>
    /// Debug log of the Android head's views and adapters: one line per call, tagged.
    /// </summary>
    public static class DeviceLogger
    {
        public static void Debug(string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"[{tag}] {message}");
        }
    }
}
