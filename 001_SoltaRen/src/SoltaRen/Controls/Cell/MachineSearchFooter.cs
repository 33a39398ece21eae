/*
 * Declares the bindable settings a machinery search footer reads and the one output it has. XAML
 * or a view model sets the text size and three display flags and binds Command. Command receives a
 * ClickValue naming the pressed button. Every property here is one-way with a null, false or
 * default-size value, so the footer never writes back into the view model. Presses leave only
 * through Command.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls.Cell
{
    /// <summary>
    /// Footer of the machinery search: search (or next page while results show), close and
    /// other-manufacturer buttons, which run Command with their ClickValue.
    /// </summary>
    public class MachineSearchFooter : View
    {
        /// <summary>
        /// These are the values Command receives as its parameter. NextSearch is the page-forward
        /// case, distinct from Search, so a handler can tell a new query from a request for more
        /// results.
        /// </summary>
        public enum ClickValue { Search, NextSearch, Close, OtherManufacturer }

        /// <summary>
        /// Defaults to the platform's default font size. The FontSizeConverter attribute on
        /// TextSize lets XAML give named sizes as well as numbers.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(MachineSearchFooter), Font.Default.FontSize);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MachineSearchFooter), null);
        /// <summary>
        /// False by default, so the footer starts in the no-results state until the view model sets
        /// it.
        /// </summary>
        public static readonly BindableProperty IsShowingSearchResultProperty = BindableProperty.Create(nameof(IsShowingSearchResult), typeof(bool), typeof(MachineSearchFooter), false);
        /// <summary>
        /// False by default, so paging forward starts off until the view model enables it.
        /// </summary>
        public static readonly BindableProperty IsNextSearchableProperty = BindableProperty.Create(nameof(IsNextSearchable), typeof(bool), typeof(MachineSearchFooter), false);
        /// <summary>
        /// False by default, so the other-manufacturer button is off unless this is set.
        /// </summary>
        public static readonly BindableProperty ShowOtherManufactureButtonProperty = BindableProperty.Create(nameof(ShowOtherManufactureButton), typeof(bool), typeof(MachineSearchFooter), false);

        [TypeConverter(typeof(FontSizeConverter))]
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public bool IsShowingSearchResult { get => (bool)GetValue(IsShowingSearchResultProperty); set => SetValue(IsShowingSearchResultProperty, value); }
        public bool IsNextSearchable { get => (bool)GetValue(IsNextSearchableProperty); set => SetValue(IsNextSearchableProperty, value); }
        public bool ShowOtherManufactureButton { get => (bool)GetValue(ShowOtherManufactureButtonProperty); set => SetValue(ShowOtherManufactureButtonProperty, value); }
    }
}
