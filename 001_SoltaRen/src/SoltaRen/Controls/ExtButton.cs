using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Button with the app's platform look.</summary>
    public class ExtButton : Button
    {
    }
}
