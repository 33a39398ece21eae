/*
 * Declares the bindable state of a composite entry built on View rather than Entry, so it defines
 * its own Text, TextColor, Placeholder and Keyboard properties instead of inheriting them. Only
 * Text defaults to TwoWay, and everything else is OneWay. The static UpdateTextProperty writes the
 * platform's text into Text, and because Text is TwoWay a bound view model receives it. That
 * method does no comparison of its own and relies on SetValue, which raises PropertyChanged only
 * when the new text differs.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Entry with a title line and a caution line.</summary>
    public class TitledEntry : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledEntry), string.Empty);
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(TitledEntry), Font.Default.FontSize);
        /// <summary>
        /// The title and the text both start black.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(TitledEntry), Color.Black);
        /// <summary>
        /// Starts null, not empty, unlike the other string properties here, so code reading Text
        /// must allow for null.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TitledEntry), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(TitledEntry), Font.Default.FontSize);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TitledEntry), Color.Black);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(TitledEntry), string.Empty);
        /// <summary>
        /// Color.Default is the library's marker for no explicit colour, so the placeholder has no
        /// colour of its own until set.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(TitledEntry), Color.Default);
        public static readonly BindableProperty CautionProperty = BindableProperty.Create(nameof(Caution), typeof(string), typeof(TitledEntry), string.Empty);
        public static readonly BindableProperty CautionSizeProperty = BindableProperty.Create(nameof(CautionSize), typeof(double), typeof(TitledEntry), Font.Default.FontSize);
        /// <summary>
        /// IsCautionVisible starts false, and IsSingleLine starts true.
        /// </summary>
        public static readonly BindableProperty IsCautionVisibleProperty = BindableProperty.Create(nameof(IsCautionVisible), typeof(bool), typeof(TitledEntry), false);
        public static readonly BindableProperty IsSingleLineProperty = BindableProperty.Create(nameof(IsSingleLine), typeof(bool), typeof(TitledEntry), true);
        /// <summary>
        /// Keyboard.Default is the default, and KeyboardTypeConverter on the property lets XAML
        /// name a keyboard such as Numeric or Email.
        /// </summary>
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(TitledEntry), Keyboard.Default);
        /// <summary>
        /// Limit starts at 0, and nothing in this class checks Text against it.
        /// </summary>
        public static readonly BindableProperty LimitProperty = BindableProperty.Create(nameof(Limit), typeof(int), typeof(TitledEntry), 0);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        /// <summary>
        /// FontSizeConverter on TitleSize, TextSize and CautionSize lets XAML use named sizes such
        /// as Small or Large.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize { get => (double)GetValue(TitleSizeProperty); set => SetValue(TitleSizeProperty, value); }
        public Color TitleColor { get => (Color)GetValue(TitleColorProperty); set => SetValue(TitleColorProperty, value); }
        /// <summary>
        /// Reads and writes TitledEntry.TextProperty, not Entry.TextProperty, since this class is
        /// not an Entry.
        /// </summary>
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty); set => SetValue(PlaceholderColorProperty, value); }
        public string Caution { get => (string)GetValue(CautionProperty); set => SetValue(CautionProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double CautionSize { get => (double)GetValue(CautionSizeProperty); set => SetValue(CautionSizeProperty, value); }
        public bool IsCautionVisible { get => (bool)GetValue(IsCautionVisibleProperty); set => SetValue(IsCautionVisibleProperty, value); }
        public bool IsSingleLine { get => (bool)GetValue(IsSingleLineProperty); set => SetValue(IsSingleLineProperty, value); }
        [TypeConverter(typeof(KeyboardTypeConverter))]
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }
        public int Limit { get => (int)GetValue(LimitProperty); set => SetValue(LimitProperty, value); }

        /// <summary>Stores the text typed in the platform view.</summary>
        public static void UpdateTextProperty(BindableObject view, string text) => view?.SetValue(TextProperty, text);
    }
}
