/*
 * Carries the bindable state of the nearby-search footer: the count, the text size, the radius,
 * the other-manufacturer button flag and one command. Because both buttons share Command and pass
 * a ButtonType, one view-model command handles both by checking which value it received.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls.Cell
{
    /// <summary>
    /// Footer of the nearby search: machine count, search radius, and the re-search and
    /// other-manufacturer buttons, which run Command with their ButtonType.
    /// </summary>
    public class LocationSearchFooter : View
    {
        /// <summary>
        /// Member order sets the int values: ReSearch is 0 and OtherManufacturer is 1.
        /// </summary>
        public enum ButtonType { ReSearch, OtherManufacturer }

        public static readonly BindableProperty MachineCountProperty = BindableProperty.Create(nameof(MachineCount), typeof(int), typeof(LocationSearchFooter), 0);
        /// <summary>
        /// Defaults to Font.Default.FontSize; the FontSizeConverter below lets XAML give named
        /// sizes as well as numbers.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(LocationSearchFooter), Font.Default.FontSize);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(LocationSearchFooter), null);
        /// <summary>
        /// An int and TwoWay by default, so a change made through the footer flows back to the
        /// bound source without Mode being set in XAML.
        /// </summary>
        public static readonly BindableProperty SearchRadiusProperty = BindableProperty.Create(nameof(SearchRadius), typeof(int), typeof(LocationSearchFooter), 0, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to false until bound.
        /// </summary>
        public static readonly BindableProperty ShowOtherManufactureButtonProperty = BindableProperty.Create(nameof(ShowOtherManufactureButton), typeof(bool), typeof(LocationSearchFooter), false);

        public int MachineCount { get => (int)GetValue(MachineCountProperty); set => SetValue(MachineCountProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public int SearchRadius { get => (int)GetValue(SearchRadiusProperty); set => SetValue(SearchRadiusProperty, value); }
        public bool ShowOtherManufactureButton { get => (bool)GetValue(ShowOtherManufactureButtonProperty); set => SetValue(ShowOtherManufactureButtonProperty, value); }
    }
}
