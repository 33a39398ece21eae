using System;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Remanufacturing centres; the codes are also the names the server returns (returnRemanCenter).
    /// </summary>
    public static class RemanType
    {
        private static readonly string[] Values = { "FENNETO", "HCMA", "HCME", "HCMZ", "HCA", "HAP", "HCS", "THCM", "PartsFENNETO", "HCMI" };

        /// <summary>
        /// Position of the given centre, -1 for an unknown one.
        /// </summary>
        public static int IndexOf(string value)
        {
            return Array.IndexOf(Values, value);
        }
    }
}
