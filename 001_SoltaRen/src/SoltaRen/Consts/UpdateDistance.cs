namespace SoltaRen.Consts
{
    /// <summary>
    /// Intervals (days) between automatic updates or reminders of the suggestion data, chosen by position.
    /// </summary>
    public static class UpdateDistance
    {
        public static readonly int[] Values = { 1, 3, 7, 14, 30 };

        public static readonly int ElementsCount = Values.Length;
    }
}
