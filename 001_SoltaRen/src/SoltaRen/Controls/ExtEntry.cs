using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Entry with the app's platform look.</summary>
    public class ExtEntry : Entry
    {
    }
}
