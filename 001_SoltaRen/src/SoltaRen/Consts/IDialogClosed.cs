namespace SoltaRen.Consts
{
    /// <summary>
    /// Result of ShowDialogAsyncForResult when the positive button was pressed.
    /// </summary>
    public static class IDialogClosed
    {
        public const int POSITIVE = Utils.DialogCreator.Positive;
    }
}
