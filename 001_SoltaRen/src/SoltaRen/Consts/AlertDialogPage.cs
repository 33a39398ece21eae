namespace SoltaRen.Consts
{
    /// <summary>
    /// Result of ShowDialogAsyncForResult when the positive button was pressed.
    /// </summary>
    public static class AlertDialogPage
    {
        public const int ButtonPositive = Utils.DialogCreator.Positive;
    }
}
