namespace GarteLix.Network.Model
{
    /// <summary>
    /// Error codes passed to RestManager.OnErrored handlers.
    /// </summary>
    public static class ResponseErrorModel
    {
        public const string ErrorCodeUnauthorized = ErrorCodes.Unauthorized;
    }
}
