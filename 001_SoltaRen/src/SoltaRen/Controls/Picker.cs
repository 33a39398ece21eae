/*
 * Declares the bindable state of a custom picker view and holds no behaviour, only properties that
 * XAML and renderers read and write. Inside the class, the nested enum Type hides System.Type and
 * the class name hides Xamarin.Forms.Picker, so typeof(Type) and typeof(Picker) below refer to
 * this enum and this class. Checked joins the two-way properties, and every other property keeps
 * the default OneWay mode.
 */
using System;
using System.Collections;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Own picker (not Xamarin.Forms.Picker): a dialog list, a date picker, or one of the master-data
    /// lists named by PickerType. SelectedIndex and TargetDate bind two-way. Its renderer hands a
    /// master-list choice to the report manager of that list.
    /// </summary>
    public class Picker : View
    {
        /// <summary>What the picker offers and where its items come from.</summary>
        public enum Type
        {
            DialogPicker,
            DatePicker,
            CoreInspectionItem,
            InspectionItem,
            DisassemblyInspectionItem,
            UnitItem,
        }

        /// <summary>
        /// Defaults to DialogPicker, and the default has to be of the nested Type, since
        /// BindableProperty.Create rejects a default that does not match the declared type.
        /// </summary>
        public static readonly BindableProperty PickerTypeProperty = BindableProperty.Create(nameof(PickerType), typeof(Type), typeof(Picker), Type.DialogPicker);
        /// <summary>
        /// A non-generic IList, so any list or ObservableCollection can be bound, and it is null
        /// until set.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(Picker), null);
        /// <summary>
        /// Starts at -1, an index outside every list, so no item counts as selected until a value
        /// is set.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(Picker), -1, BindingMode.TwoWay);
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(Picker), false, BindingMode.TwoWay);
        /// <summary>
        /// CheckedItems is a plain IList like ItemsSource and is also null until set.
        /// </summary>
        public static readonly BindableProperty CheckedItemsProperty = BindableProperty.Create(nameof(CheckedItems), typeof(IList), typeof(Picker), null);
        /// <summary>
        /// DateTime.Today is read once, when the static field is initialised, so every Picker
        /// without a set TargetDate starts from that same date even if the app stays open past
        /// midnight.
        /// </summary>
        public static readonly BindableProperty TargetDateProperty = BindableProperty.Create(nameof(TargetDate), typeof(DateTime), typeof(Picker), DateTime.Today, BindingMode.TwoWay);
        /// <summary>
        /// MinValue and MaxValue span the whole DateTime range, so no date bound applies until
        /// these are set.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(nameof(MinDate), typeof(DateTime), typeof(Picker), DateTime.MinValue);
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(nameof(MaxDate), typeof(DateTime), typeof(Picker), DateTime.MaxValue);
        /// <summary>
        /// The string properties from here on default to empty strings, so reading one before it is
        /// set yields an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty DialogTitleProperty = BindableProperty.Create(nameof(DialogTitle), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty PositiveProperty = BindableProperty.Create(nameof(Positive), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty NegativeProperty = BindableProperty.Create(nameof(Negative), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty CheckedFormatProperty = BindableProperty.Create(nameof(CheckedFormat), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty UncheckedFormatProperty = BindableProperty.Create(nameof(UncheckedFormat), typeof(string), typeof(Picker), string.Empty);
        /// <summary>
        /// Starts at Font.Default.FontSize, and because FontSizeConverter is on the property, XAML
        /// may also give named sizes such as Small or Large.
        /// </summary>
        public static readonly BindableProperty PickerTextSizeProperty = BindableProperty.Create(nameof(PickerTextSize), typeof(double), typeof(Picker), Font.Default.FontSize);

        public Type PickerType { get => (Type)GetValue(PickerTypeProperty); set => SetValue(PickerTypeProperty, value); }
        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
        public IList CheckedItems { get => (IList)GetValue(CheckedItemsProperty); set => SetValue(CheckedItemsProperty, value); }
        public DateTime TargetDate { get => (DateTime)GetValue(TargetDateProperty); set => SetValue(TargetDateProperty, value); }
        public DateTime MinDate { get => (DateTime)GetValue(MinDateProperty); set => SetValue(MinDateProperty, value); }
        public DateTime MaxDate { get => (DateTime)GetValue(MaxDateProperty); set => SetValue(MaxDateProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public string DialogTitle { get => (string)GetValue(DialogTitleProperty); set => SetValue(DialogTitleProperty, value); }
        public string Positive { get => (string)GetValue(PositiveProperty); set => SetValue(PositiveProperty, value); }
        public string Negative { get => (string)GetValue(NegativeProperty); set => SetValue(NegativeProperty, value); }
        public string CheckedFormat { get => (string)GetValue(CheckedFormatProperty); set => SetValue(CheckedFormatProperty, value); }
        public string UncheckedFormat { get => (string)GetValue(UncheckedFormatProperty); set => SetValue(UncheckedFormatProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double PickerTextSize { get => (double)GetValue(PickerTextSizeProperty); set => SetValue(PickerTextSizeProperty, value); }
    }
}
