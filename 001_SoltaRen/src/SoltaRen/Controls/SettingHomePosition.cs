/*
 * A settings-page row for a home position: it extends the bool-valued SettingPageControl base with
 * bindable properties for a checkbox title, an address, an update date, a sub-text font size and
 * whether location info may be used. Each property is only stored and read back through
 * Xamarin.Forms' bindable property system. The control has no logic of its own, so bound or
 * XAML-set values are its only input.
 */
using Xamarin.Forms;

using SoltaRen.Controls.Base;

namespace SoltaRen.Controls
{
    public class SettingHomePosition : SettingPageControl<bool>
    {
        /// <summary>
        /// The default is the platform's default font size, so the sub-text matches ordinary text
        /// until this property is set.
        /// </summary>
        public static readonly BindableProperty SubTextSizeProperty =
            BindableProperty.Create(nameof(SubTextSize), typeof(double), typeof(SettingHomePosition), Font.Default.FontSize);

        /// <summary>
        /// The converter lets XAML give either a number or a named size such as Small, which it
        /// turns into a double.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double SubTextSize
        {
            get => (double)GetValue(SubTextSizeProperty);
            set { SetValue(SubTextSizeProperty, value); }
        }

        public static readonly BindableProperty CheckBoxTitleProperty =
            BindableProperty.Create(nameof(CheckBoxTitle), typeof(string), typeof(SettingHomePosition), string.Empty);

        public string CheckBoxTitle
        {
            get => (string)GetValue(CheckBoxTitleProperty);
            set { SetValue(CheckBoxTitleProperty, value); }
        }

        public static readonly BindableProperty AddressProperty =
            BindableProperty.Create(nameof(Address), typeof(string), typeof(SettingHomePosition), string.Empty);

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set { SetValue(AddressProperty, value); }
        }

        /// <summary>
        /// The date is kept as a string, so the binding source must format it before display.
        /// </summary>
        public static readonly BindableProperty UpdateDateProperty =
            BindableProperty.Create(nameof(UpdateDate), typeof(string), typeof(SettingHomePosition), string.Empty);

        public string UpdateDate
        {
            get => (string)GetValue(UpdateDateProperty);
            set { SetValue(UpdateDateProperty, value); }
        }

        /// <summary>
        /// The default is true, so location use counts as allowed until this is bound to false.
        /// </summary>
        public static readonly BindableProperty CanUseLocationInfoProperty =
            BindableProperty.Create(nameof(CanUseLocationInfo), typeof(bool), typeof(SettingHomePosition), true);

        public bool CanUseLocationInfo
        {
            get => (bool)GetValue(CanUseLocationInfoProperty);
            set { SetValue(CanUseLocationInfoProperty, value); }
        }

        public SettingHomePosition()
            : base()
        {
        }
    }
}
