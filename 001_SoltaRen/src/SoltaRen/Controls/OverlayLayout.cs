using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Root layout whose children overlay each other by absolute bounds.</summary>
    public class OverlayLayout : AbsoluteLayout
    {
    }
}
