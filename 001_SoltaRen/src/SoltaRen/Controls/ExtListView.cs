using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>List view that reports whether it is being scrolled.</summary>
    public class ExtListView : ListView
    {
        public static readonly BindableProperty IsScrollingProperty = BindableProperty.Create(nameof(IsScrolling), typeof(bool), typeof(ExtListView), false);

        public bool IsScrolling { get => (bool)GetValue(IsScrollingProperty); set => SetValue(IsScrollingProperty, value); }
    }
}
