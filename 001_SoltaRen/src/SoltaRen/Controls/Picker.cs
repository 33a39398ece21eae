using System;
using System.Collections;
using System.Threading.Tasks;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Own picker (not Xamarin.Forms.Picker): a dialog list, a date picker, or one of the master-data
    /// lists named by PickerType. SelectedIndex and TargetDate bind two-way. Choosing an item of a
    /// master list hands its name to the report manager of that list (core, inspection,
    /// disassembly class, unit), which looks up the code and updates the report.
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

        public static readonly BindableProperty PickerTypeProperty = BindableProperty.Create(nameof(PickerType), typeof(Type), typeof(Picker), Type.DialogPicker);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(Picker), null);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(Picker), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => _ = ((Picker)b).OnItemChosen((int)n));
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(Picker), false, BindingMode.TwoWay);
        public static readonly BindableProperty CheckedItemsProperty = BindableProperty.Create(nameof(CheckedItems), typeof(IList), typeof(Picker), null);
        public static readonly BindableProperty TargetDateProperty = BindableProperty.Create(nameof(TargetDate), typeof(DateTime), typeof(Picker), DateTime.Today, BindingMode.TwoWay);
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(nameof(MinDate), typeof(DateTime), typeof(Picker), DateTime.MinValue);
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(nameof(MaxDate), typeof(DateTime), typeof(Picker), DateTime.MaxValue);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty DialogTitleProperty = BindableProperty.Create(nameof(DialogTitle), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty PositiveProperty = BindableProperty.Create(nameof(Positive), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty NegativeProperty = BindableProperty.Create(nameof(Negative), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty CheckedFormatProperty = BindableProperty.Create(nameof(CheckedFormat), typeof(string), typeof(Picker), string.Empty);
        public static readonly BindableProperty UncheckedFormatProperty = BindableProperty.Create(nameof(UncheckedFormat), typeof(string), typeof(Picker), string.Empty);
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

        private async Task OnItemChosen(int index)
        {
            var items = ItemsSource;
            if (index < 0 || items == null || index >= items.Count) return;
            var name = items[index] as string;
            switch (PickerType)
            {
                case Type.CoreInspectionItem:
                    await CoreInspectionManager.Instance.SetCoreProductCode(await CoreInspectionManager.GetCoreCode(name));
                    break;
                case Type.InspectionItem:
                    await ReceiveInspectionManager.Instance.UpdateInspection(await ReceiveInspectionManager.GetCoreCode(name));
                    break;
                case Type.DisassemblyInspectionItem:
                    await DisassemblyInspectionManager.Instance.UpdateRemanClass(await DisassemblyInspectionManager.GetCoreCode(name));
                    break;
                case Type.UnitItem:
                    await InstallationInspectionManager.Instance.UpdateUnitData(await InstallationInspectionManager.Instance.GetUnitCode(name));
                    break;
            }
        }
    }
}
