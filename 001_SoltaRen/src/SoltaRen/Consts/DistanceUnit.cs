namespace SoltaRen.Consts
{
    /// <summary>
    /// Symbols of the distance units, by the value of ApplicationSettings.DistanceUnit (1 = feet).
    /// </summary>
    public static class DistanceUnit
    {
        public static readonly string[] Symbols = { "m", "ft" };
    }
}
