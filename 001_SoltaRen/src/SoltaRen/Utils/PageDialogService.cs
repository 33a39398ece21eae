namespace SoltaRen.Utils
{
    /// <summary>
    /// Result of ShowDialogAsyncForResult when the positive button was pressed.
    /// </summary>
    public static class PageDialogService
    {
        public const int OK_RESULT = DialogCreator.Positive;
    }
}
