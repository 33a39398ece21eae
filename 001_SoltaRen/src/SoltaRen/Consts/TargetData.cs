using System;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Parts of the app whose debug log BuildConfig.DebugLogOutputObjects switches on.
    /// </summary>
    [Flags]
    public enum TargetData
    {
        None = 0,
        Base = 1 << 0,
    }
}
