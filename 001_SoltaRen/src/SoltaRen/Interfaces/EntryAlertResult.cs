namespace SoltaRen.Interfaces
{
    /// <summary>
    /// Answer of IEntryAlertService.Show: Selected is 1 for the positive button, 0 for cancel; Text is what was typed.
    /// </summary>
    public class EntryAlertResult
    {
        public int Selected { get; set; }
        public string Text { get; set; }
    }
}
