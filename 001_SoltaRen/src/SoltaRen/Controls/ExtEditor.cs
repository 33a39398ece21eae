using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Editor with the app's platform look.</summary>
    public class ExtEditor : Editor
    {
    }
}
