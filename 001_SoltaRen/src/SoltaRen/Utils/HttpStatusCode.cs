namespace SoltaRen.Utils
{
    /// <summary>
    /// HTTP status codes as ints, compared with the codes RestManager.StartAsync returns.
    /// </summary>
    public static class HttpStatusCode
    {
        public const int NoContent = 204;
        public const int NetworkAuthenticationRequired = 511;
    }
}
