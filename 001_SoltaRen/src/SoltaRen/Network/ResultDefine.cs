using GarteLix.Network;

namespace SoltaRen.Network
{
    /// <summary>
    /// Results of RestManager.StartAsync the view models check for.
    /// </summary>
    public static class ResultDefine
    {
        /// <summary>An operation of the run failed (RestManager returns -1).</summary>
        public const int ConnectionFailed = RestOperation.Errored;
    }
}
