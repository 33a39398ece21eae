namespace SoltaRen.Consts
{
    /// <summary>
    /// Texts fixed for the app.
    /// </summary>
    public static class Config
    {
        /// <summary>Name shown at the top of the menu: the app's label.</summary>
        public static string MenuHeaderName => "SoltaRen";
    }
}
