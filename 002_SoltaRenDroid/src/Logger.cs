using System;

namespace SoltaRen.Droid
{
    /// <summary>
    /// The Droid head's log: one line per call, with the level and the exception when there is one.
    /// </summary>
    public static class Logger
    {
        public enum Level
        {
            DEBUG,
        }

        public static void Log(Level level, Exception exception, string message)
        {
            var line = $"[SoltaRen.Droid] {level}: {message}";
            if (exception != null) line += Environment.NewLine + exception;
            System.Diagnostics.Debug.WriteLine(line);
        }
    }
}
