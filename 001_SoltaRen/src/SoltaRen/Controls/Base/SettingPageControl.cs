/*
 * Generic base view for a settings-screen row. It holds a current value, a default value, a title,
 * the title's font size and a command as bindable properties, and it draws nothing itself. Value
 * binds two-way by default, so edits flow back to the bound source. The other properties default
 * to one-way and only receive values.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls.Base
{
    /// <summary>
	/// 設定画面（個人・機体）Controlクラス
    /// </summary>
	/// <typeparam name="T">Item型</typeparam>
    public class SettingPageControl<T> : View
    {
        /// <summary> コンストラクタ </summary>
        public SettingPageControl()
        {
        }

        /// <summary>
		/// CommonSelectedItemプロパティ。
        /// </summary>
        public T Value
        {
            // Reads default(T) until something is set, because the property is created with
            // default(T) as its default.
            get => (T)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary> 
        /// DailySelectedItemを参照、または設定します。
        /// これはバインディング可能なプロパティです。
        /// </summary>>
        public T DefaultValue
        {
            // One-way by default, so the control shows the bound default, but a value set here is
            // not pushed back to the source.
            get => (T)GetValue(DefaultValueProperty);
            set => SetValue(DefaultValueProperty, value);
        }

        /// <summary> Daily項目名。 </summary>
        public string Title
        {
            // Defaults to an empty string rather than null.
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary> Daily項目名フォントサイズ。</summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize
        {
            // FontSizeConverter lets XAML give named sizes as well as numbers. With nothing set,
            // the size is Font.Default.FontSize.
            get => (double)GetValue(TitleSizeProperty);
            set => SetValue(TitleSizeProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

		/// <summary> CommonSelectedItemプロパティ。 </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(T), typeof(SettingPageControl<T>), default(T), defaultBindingMode: BindingMode.TwoWay);

		/// <summary> DailySelectedItemプロパティ </summary>
        public static readonly BindableProperty DefaultValueProperty = BindableProperty.Create(nameof(DefaultValue), typeof(T), typeof(SettingPageControl<T>), default(T), BindingMode.OneWay);

		/// <summary> Daily項目名。 </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SettingPageControl<T>), string.Empty, defaultBindingMode: BindingMode.OneWay);

		/// <summary> Daily項目名フォントサイズ。 </summary>
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(SettingPageControl<T>), Font.Default.FontSize, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Null until bound, and one-way by default, so the bound view model supplies the command.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SettingPageControl<T>), default(ICommand), BindingMode.OneWay);
    }
}
