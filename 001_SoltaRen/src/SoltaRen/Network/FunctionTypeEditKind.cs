namespace SoltaRen.Network
{
    /// <summary>
    /// Request kind of an operation, read as RestOperation.FunctionType (0 = GET, 1 = POST).
    /// A registration (Growth) posts its body.
    /// </summary>
    public enum FunctionTypeEditKind
    {
        Growth = 1,
    }
}
