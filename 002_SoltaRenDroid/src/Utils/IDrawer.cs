namespace SoltaRen
{
    /// <summary>
    /// Marks the platform's drawing helper (<c>SoltaRen.Droid.Utils.Drawer</c>); its drawing methods are static.
    /// </summary>
    public interface IDrawer
    {
    }
}
