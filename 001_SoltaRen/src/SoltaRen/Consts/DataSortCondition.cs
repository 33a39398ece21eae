using SoltaRen.Resx;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Orders of the report list. Positions index DisplayNames and match Indexes; position 0 (newest first) is the default.
    /// </summary>
    public static class DataSortCondition
    {
        public static readonly string[] DisplayNames = {
            AppResources.Common_SortCondition_CreateDate_Dec,
            AppResources.Common_SortCondition_CreateDate_Inc,
            AppResources.Common_SortCondition_OperatingTime_Dec,
            AppResources.Common_SortCondition_OperatingTime_Inc
        };

        public static class Indexes
        {
            public const int CreateDateInc = 1;
            public const int OperatingTimeDec = 2;
            public const int OperatingTimeInc = 3;
        }

        /// <summary>
        /// Name of the order at the given position; outside the list, an empty string.
        /// </summary>
        public static string DisplayNameOf(int index)
        {
            return (0 <= index && index < DisplayNames.Length) ? DisplayNames[index] : string.Empty;
        }
    }
}
