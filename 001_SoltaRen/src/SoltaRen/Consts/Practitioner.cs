using System;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Who carried out an acceptance inspection. Position 2 is "other", whose name is typed in.
    /// </summary>
    public static class Practitioner
    {
        private static readonly string[] Values = { "01", "02", "03" };

        /// <summary>
        /// Position of the given code, -1 for none or an unknown one.
        /// </summary>
        public static int IndexOf(string code)
        {
            return Array.IndexOf(Values, code);
        }
    }
}
