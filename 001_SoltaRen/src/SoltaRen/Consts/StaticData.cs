namespace SoltaRen.Consts
{
    public static class StaticData
    {
        /// <summary>Country codes of the logged-in user.</summary>
        public static class Country
        {
            public const string JPN = GarteLix.Network.CountryCodes.Japan;
        }
    }
}
