/*
 * Adds a bindable TabTitle string, null by default, on top of PageBase's safe-area, gesture and
 * visibility behaviour.
 */
using Xamarin.Forms;

namespace SoltaRen.Base
{
    public class TabbedPageBase : PageBase
    {
        public static readonly BindableProperty TabTitleProperty =
            BindableProperty.Create(
                nameof(TabTitle),
                typeof(string),
                typeof(TabbedPageBase));

        public string TabTitle
        {
            get => (string) GetValue(TabTitleProperty);
            set => SetValue(TabTitleProperty, value);
        }
    }
}
