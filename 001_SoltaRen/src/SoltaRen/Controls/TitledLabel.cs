/*
 * Declares the bindable state of a label pair made of a title and a caution line, with no entry
 * text and no behaviour. Every property uses OneWay binding: the texts start empty, both sizes
 * start at Font.Default.FontSize, the title colour starts black and IsCautionVisible starts false.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Title line with a caution line under it.</summary>
    public class TitledLabel : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledLabel), string.Empty);
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(TitledLabel), Font.Default.FontSize);
        /// <summary>
        /// Unlike TitledAutoCompleteEntry, this class declares no caution colour property.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(TitledLabel), Color.Black);
        public static readonly BindableProperty CautionProperty = BindableProperty.Create(nameof(Caution), typeof(string), typeof(TitledLabel), string.Empty);
        public static readonly BindableProperty CautionSizeProperty = BindableProperty.Create(nameof(CautionSize), typeof(double), typeof(TitledLabel), Font.Default.FontSize);
        /// <summary>
        /// Starts false, and Caution may hold text while this is false.
        /// </summary>
        public static readonly BindableProperty IsCautionVisibleProperty = BindableProperty.Create(nameof(IsCautionVisible), typeof(bool), typeof(TitledLabel), false);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give TitleSize and CautionSize as named sizes such as Small
        /// or Large.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize { get => (double)GetValue(TitleSizeProperty); set => SetValue(TitleSizeProperty, value); }
        public Color TitleColor { get => (Color)GetValue(TitleColorProperty); set => SetValue(TitleColorProperty, value); }
        public string Caution { get => (string)GetValue(CautionProperty); set => SetValue(CautionProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double CautionSize { get => (double)GetValue(CautionSizeProperty); set => SetValue(CautionSizeProperty, value); }
        public bool IsCautionVisible { get => (bool)GetValue(IsCautionVisibleProperty); set => SetValue(IsCautionVisibleProperty, value); }
    }
}
