using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Scroll view whose scrolling follows IsEnabled.</summary>
    public class ExtScrollView : ScrollView
    {
    }
}
