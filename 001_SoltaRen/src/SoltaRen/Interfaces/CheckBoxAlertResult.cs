namespace SoltaRen.Interfaces
{
    /// <summary>
    /// Answer of ICheckBoxAlert.Show.
    /// </summary>
    public class CheckBoxAlertResult
    {
    }
}
