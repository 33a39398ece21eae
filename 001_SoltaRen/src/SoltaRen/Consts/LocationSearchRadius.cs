using System.Linq;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Radii (km) of the nearby search, chosen by position.
    /// </summary>
    public static class LocationSearchRadius
    {
        private static readonly float[] Values = { 1f, 3f, 5f, 10f, 30f, 50f };

        public static readonly string[] DisplayNames = Values.Select(v => $"{v}km").ToArray();

        /// <summary>
        /// Radius at the given position; outside the list 0, for which the setting keeps its 3 km default.
        /// </summary>
        public static float ValueOf(int index)
        {
            return (0 <= index && index < Values.Length) ? Values[index] : 0f;
        }

        public static string DisplayNameOf(int index)
        {
            return (0 <= index && index < DisplayNames.Length) ? DisplayNames[index] : string.Empty;
        }
    }
}
