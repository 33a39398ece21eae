using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SoltaRen.Utils
{
    /// <summary>
    /// Debug trace helpers of the app (the network layer has its own GarteLix.Network.Log).
    /// </summary>
    public static class Log
    {
        public static bool IsDebug = false;

        /// <summary>
        /// "Type.Method" of the caller; depth 0 is the method that calls this one.
        /// </summary>
        public static string GetCurrentMethodStr(int depth)
        {
            var method = new StackFrame(depth + 1).GetMethod();
            return method == null ? string.Empty : $"{method.DeclaringType?.Name}.{method.Name}";
        }

        public static string Msg(string tag, string message, [CallerMemberName] string caller = "")
        {
            return $"[{tag}] {caller}: {message}";
        }

        /// <summary>
        /// Writes the calling method's name and line to the debug output.
        /// </summary>
        public static void Print([CallerMemberName] string caller = "", [CallerLineNumber] int line = 0)
        {
            Debug.WriteLine($"{caller}({line})");
        }
    }
}
