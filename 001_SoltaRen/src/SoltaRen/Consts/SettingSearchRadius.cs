using System.Globalization;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Labels under the setting page's radius slider: five marks at 0, 25, 50, 75 and 100 % of the
    /// slider, in km by the same rule as ApplicationSettings.SearchRadius (0–100 km, or
    /// 100–1000 km with the wide-area box checked).
    /// </summary>
    public static class SettingSearchRadius
    {
        private const int MarkCount = 5;

        public static string DisplayNameOf(int index, bool isWideArea)
        {
            if (index < 0 || MarkCount <= index)
            {
                return string.Empty;
            }
            float ratio = index / (float)(MarkCount - 1);
            float radius = isWideArea ? (ratio * 900.0f) + 100.0f : ratio * 100.0f;
            return radius.ToString("0", CultureInfo.InvariantCulture) + "km";
        }
    }
}
