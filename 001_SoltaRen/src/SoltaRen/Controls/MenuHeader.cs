/*
 * Holds two display strings, person and company, as one-way bindable properties. Both default to
 * empty strings, so an unbound header reads empty text rather than null values.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Side-menu header with the logged-in user and company.</summary>
    public class MenuHeader : View
    {
        public static readonly BindableProperty PersonProperty = BindableProperty.Create(nameof(Person), typeof(string), typeof(MenuHeader), string.Empty);
        public static readonly BindableProperty CompanyProperty = BindableProperty.Create(nameof(Company), typeof(string), typeof(MenuHeader), string.Empty);

        public string Person { get => (string)GetValue(PersonProperty); set => SetValue(PersonProperty, value); }
        public string Company { get => (string)GetValue(CompanyProperty); set => SetValue(CompanyProperty, value); }
    }
}
