/*
 * Base Android renderer for the app's custom Picker control. It shows the current value in a label
 * inside a wrapper layout and opens a dialog when tapped. Subclasses create _wrapper and _picker
 * and then call Initialize, which hooks the tap and draws the first text. A tap builds either a
 * single-choice list dialog or a year/month/day dialog of NumberPickers, whose ranges are clamped
 * against AppConstants limits as the values change. Property changes and dialog results all end in
 * UpdateText, which formats the label and, for item pickers, starts an asynchronous lookup that
 * passes the chosen code to the matching inspection manager.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;

namespace SoltaRen.Droid.CustomRenderers.Base
{
    public class PickerRendererBase<T> : ViewRenderer<T, ViewGroup> where T : Picker
    {
        /// <summary>
        /// Tappable container created by the subclass; Initialize attaches OnClicked to it.
        /// </summary>
        protected RelativeLayout _wrapper;
        /// <summary>
        /// Label that shows the selection, the date or the placeholder; when it is null, Initialize
        /// and CmnUpdateText leave the label alone.
        /// </summary>
        protected TextView _picker;
        /// <summary>
        /// Copy of Element.CheckedItems as booleans, one per item, rebuilt whenever a new element
        /// is attached.
        /// </summary>
        private bool[] _tempFlags = null;
        /// <summary>
        /// Dialog built for the latest tap; it is replaced on each tap and released in Dispose.
        /// </summary>
        private Dialog _dialog;
        /// <summary>
        /// Year, month and day wheels of the date dialog, assigned by DialogCreator through ref
        /// parameters; _day can be left null, which the range code checks for.
        /// </summary>
        private NumberPicker _year;
        private NumberPicker _month;
        private NumberPicker _day;
        public PickerRendererBase(Context context) : base(context)
        {
        }
        /// <summary>
        /// Rebuilds the checked-item flags each time a new element is attached; detaching leaves
        /// the old array in place.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<T> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                InitTempFlags();
            }
        }
        /// <summary>
        /// A change to the selection index, the checked state, the target date or the checked items
        /// redraws the label; other properties only go through the base handler.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == SoltaRen.Controls.Picker.SelectedIndexProperty.PropertyName && Element != null)
            {
                UpdateText();
            }
            if (e.PropertyName == SoltaRen.Controls.Picker.CheckedProperty.PropertyName && Element != null)
            {
                UpdateText();
            }
            if (e.PropertyName == SoltaRen.Controls.Picker.TargetDateProperty.PropertyName && Element != null)
            {
                UpdateText();
            }
            if (e.PropertyName == SoltaRen.Controls.Picker.CheckedItemsProperty.PropertyName && Element != null)
            {
                UpdateText();
            }
        }
        /// <summary>
        /// Must run after the subclass has created _wrapper and _picker, because it wires the tap
        /// and styles the label. ComplexUnitType.Px makes PickerTextSize raw pixels rather than
        /// scaled dp or sp. The placeholder is written first, and UpdateText replaces it when a
        /// value exists.
        /// </summary>
        protected void Initialize()
        {
            if(_wrapper != null)
            {
                _wrapper.Click += OnClicked;
            }
            if(_picker != null)
            {
                _picker.SetTextColor(Android.Graphics.Color.Black);
                float fontSize = (float)Element.PickerTextSize;
                _picker.SetTextSize(ComplexUnitType.Px, fontSize);
                _picker.Text = Element.Placeholder;
                UpdateText();
            }
        }
        /// <summary>
        /// The base renderer is disposed first, and the last dialog is released only on explicit
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _dialog?.Dispose();
                _dialog = null;
            }
        }
        /// <summary>
        /// The length comes from CheckedItems, or is 0 when CheckedItems is null, which gives an
        /// empty array; each entry is cast to bool, so the items must be boxed booleans.
        /// </summary>
        private void InitTempFlags()
        {
            var length = Element.CheckedItems != null ? Element.CheckedItems.Count : 0;
            _tempFlags = null;
            _tempFlags = new bool[length];
            for (var i=0; i<length; ++i)
            {
                _tempFlags[i] = (bool)Element.CheckedItems[i];
            }
        }
        /// <summary>
        /// The previous dialog is disposed before a new one is made, so only one stays referenced.
        /// The five list types share one single-choice dialog that reports the tapped row to
        /// ClickEvent.
        /// </summary>
        private void OnClicked(object sender, EventArgs e)
        {
            _dialog?.Dispose();
            _dialog = null;
            switch (Element.PickerType)
            {
                case Controls.Picker.Type.CoreInspectionItem:
                    _dialog = DialogCreator.CreatePickerDialog(Context,
                       Element.DialogTitle, Element.Negative, NegativeEvent,
                       true, CancelEvent, Element.ItemsSource, ClickEvent);
                    break;
                case Controls.Picker.Type.InspectionItem:
                    _dialog = DialogCreator.CreatePickerDialog(Context,
                       Element.DialogTitle, Element.Negative, NegativeEvent,
                       true, CancelEvent, Element.ItemsSource, ClickEvent);
                    break;
                case Controls.Picker.Type.DisassemblyInspectionItem:
                    _dialog = DialogCreator.CreatePickerDialog(Context,
                       Element.DialogTitle, Element.Negative, NegativeEvent,
                       true, CancelEvent, Element.ItemsSource, ClickEvent);
                    break;
                case Controls.Picker.Type.UnitItem:
                    _dialog = DialogCreator.CreatePickerDialog(Context,
                       Element.DialogTitle, Element.Negative, NegativeEvent,
                       true, CancelEvent, Element.ItemsSource, ClickEvent);
                    break;
                case Controls.Picker.Type.DialogPicker:
                    _dialog = DialogCreator.CreatePickerDialog(Context,
                       Element.DialogTitle, Element.Negative, NegativeEvent,
                       true, CancelEvent, Element.ItemsSource, ClickEvent);
                    break;
                case Controls.Picker.Type.DatePicker:
                    // DialogCreator assigns the three NumberPicker fields through ref;
                    // Element.Checked is passed along, and in that state PositiveEvent ignores the
                    // day wheel.
                    _dialog = DialogCreator.CreateDatePickerDialog(Context,
                       Element.TargetDate, ref _year, ref _month, ref _day,
                       Element.DialogTitle,
                       Element.Positive, PositiveEvent,
                       Element.Negative, NegativeEvent,
                       true, CancelEvent,
                       null, Element.Checked);
                    // Bounds are set before the values below are assigned, so each wheel already
                    // has the app's allowed range when it receives TargetDate's parts.
                    UpdateMaxDate(_dialog);
                    UpdateMinDate(_dialog);
                    _year.Value = Element.TargetDate.Year;
                    // Each wheel change reruns InitDate, so the month and day limits follow the
                    // newly chosen year and month.
                    _year.ValueChanged += (s1, e1) =>
                    {
                        ValueChange();
                    };
                    _month.Value = Element.TargetDate.Month;
                    var selectMonth = _month.Value;
                    // If the month wheel ends up outside 1 to 12, the current month is used
                    // instead.
                    if (selectMonth < 1 || selectMonth > 12)
                    {
                        _month.Value = DateTime.Now.Month;
                    }
                    _month.ValueChanged += (s1, e1) =>
                    {
                        ValueChange();
                    };
                    if (_day != null)
                    {
                        _day.Value = Element.TargetDate.Day;
                        _day.ValueChanged += (s1, e1) =>
                        {
                            ValueChange();
                        };
                    }
                    // Applies the limits once for the starting selection, before any wheel moves.
                    InitDate();
                    break;
            }
            _dialog.Show();
        }
        /// <summary>
        /// Visits a view and every descendant inside nested ViewGroups, depth first; a null view
        /// ends that branch.
        /// </summary>
        public static void CleanupView(View v)
        {
            if (v == null)
            {
                return;
            }
            if (v is ViewGroup)
            {
                ViewGroup viewGroup = (ViewGroup)v;
                int count = viewGroup.ChildCount;
                for(var i=0; i<count; i++)
                {
                    CleanupView(viewGroup.GetChildAt(i));
                }
            }
        }
        /// <summary>
        /// Only the OK button commits a date. When Checked is set, the day is fixed to 1: month
        /// wheel 5 and day wheel 17 give the 1st of month 5. Assigning TargetDate also raises a
        /// property change that reaches OnElementPropertyChanged.
        /// </summary>
        private void PositiveEvent(object sender, DialogClickEventArgs e)
        {
            if (Element == null)
            {
                return;
            }
            if (Element.PickerType == Controls.Picker.Type.DatePicker)
            {
                var pattern = Element.Checked ? 1 : _day.Value;
                Element.TargetDate = new DateTime(_year.Value, _month.Value, pattern);
            }
            UpdateText();
        }
        private void NegativeEvent(object sender, DialogClickEventArgs e)
        {
        }
        private void CancelEvent(object sender, EventArgs e)
        {
            if (Element == null)
            {
                return;
            }
        }
        /// <summary>
        /// e.Which is the tapped row index. Tapping the row that is already selected changes
        /// nothing; otherwise the new index is stored and the label is refreshed.
        /// </summary>
        private void ClickEvent(object sender, DialogClickEventArgs e)
        {
            var which = e.Which;
            if (Element.SelectedIndex == which)
            {
                return;
            }
            Element.SelectedIndex = which;
            UpdateText();
        }
        private void MultiChoiceEvent(object sender, DialogMultiChoiceClickEventArgs e)
        {
            var which = e.Which;
            var isChecked = e.IsChecked;
            _tempFlags[which] = isChecked;
        }
        private void ValueChange()
        {
            InitDate();
        }
        /// <summary>
        /// Narrows the wheels to the allowed range for the chosen year and month. At the last
        /// allowed year and month the day cap is Element.MaxDate.Day; otherwise it is the month
        /// length, e.g. month 2 of a leap year gives 29. At the first allowed year and month the
        /// day floor is Element.MinDate.Day; otherwise it is 1. The month cap is 12 except in the
        /// last allowed year, and the month floor is 1 except in the first.
        /// </summary>
        private void InitDate()
        {
            int selectYear = _year.Value;
            int maxYear = AppConstants.MaxDateTime.Year;
            int minYear = AppConstants.MinDateTime.Year;
            int selectMonth = _month.Value;
            int maxMonth = AppConstants.MaxDateTime.Month;
            int minMonth = AppConstants.MinDateTime.Month;
            if(_day != null)
            {
                if (selectYear == maxYear && selectMonth == maxMonth)
                {
                    _day.MaxValue = Element.MaxDate.Day;
                }
                else
                {
                    _day.MaxValue = DateTime.DaysInMonth(selectYear, selectMonth);
                }
                if (selectYear == minYear && selectMonth == minMonth)
                {
                    _day.MinValue = Element.MinDate.Day;
                }
                else
                {
                    _day.MinValue = 1;
                }
            }
            _month.MaxValue = (selectYear == maxYear) ? AppConstants.MaxDateTime.Month : 12;
            _month.MinValue = (selectYear == minYear) ? AppConstants.MinDateTime.Month : 1;
        }
        /// <summary>
        /// Sets the upper bounds from AppConstants.MaxDateTime, and a null dialog skips them. The
        /// month cap applies only when TargetDate is in the last allowed year. The day cap is
        /// MaxDateTime's day when the month cap equals MaxDateTime's month, and otherwise the
        /// length of that last allowed month.
        /// </summary>
        private void UpdateMaxDate(Dialog dialog)
        {
            if (dialog == null) return;
            DateTime maxDate = AppConstants.MaxDateTime;
            _year.MaxValue = maxDate.Year;
            _month.MaxValue = (Element.TargetDate.Year == _year.MaxValue) ? maxDate.Month : 12;
            if(_day != null)
            {
                _day.MaxValue = (AppConstants.MaxDateTime.Year == _year.MaxValue && AppConstants.MaxDateTime.Month == _month.MaxValue) ? maxDate.Day : DateTime.DaysInMonth(AppConstants.MaxDateTime.Year, AppConstants.MaxDateTime.Month);
            }
        }
        /// <summary>
        /// Lower bounds from AppConstants.MinDateTime, mirroring UpdateMaxDate; the day floor
        /// starts at MinDateTime's day until InitDate adjusts it.
        /// </summary>
        private void UpdateMinDate(Dialog dialog)
        {
            if (dialog == null) return;
            DateTime minDate = AppConstants.MinDateTime;
            _year.MinValue = minDate.Year;
            _month.MinValue = (Element.TargetDate.Year == _year.MinValue) ? minDate.Month : 1;
            if (_day != null)
            {
                _day.MinValue = minDate.Day;
            }
        }
        /// <summary>
        /// For list types the index is mapped to ItemsSource text, and an out-of-range index gives
        /// an empty string and so the placeholder. For the four inspection and unit types, any
        /// index other than -1 also starts a manager update. The returned task is discarded, so the
        /// label changes at once and the update finishes later. DatePicker formats TargetDate with
        /// the checked or unchecked format in the invariant culture.
        /// </summary>
        private void UpdateText()
        {
            var pickerType = Element.PickerType;
            switch (pickerType)
            {
                case Controls.Picker.Type.CoreInspectionItem:
                    int idx2 = Element.SelectedIndex;
                    string text2 = (0 <= idx2 && idx2 < Element.ItemsSource.Count) ? Element.ItemsSource[idx2] as string : string.Empty;
                    CmnUpdateText(text2);
                    if (idx2 != -1)
                    {
                        _ = UpdateCoreInspectionItem(text2);
                    }
                    break;
                case Controls.Picker.Type.InspectionItem:
                    int idx3 = Element.SelectedIndex;
                    string text3 = (0 <= idx3 && idx3 < Element.ItemsSource.Count) ? Element.ItemsSource[idx3] as string : string.Empty;
                    CmnUpdateText(text3);
                    if (idx3 != -1)
                    {
                        _ = UpdateInspectionItem(text3);
                    }
                    break;
                case Controls.Picker.Type.DisassemblyInspectionItem:
                    int idx4 = Element.SelectedIndex;
                    string text4 = (0 <= idx4 && idx4 < Element.ItemsSource.Count) ? Element.ItemsSource[idx4] as string : string.Empty;
                    CmnUpdateText(text4);
                    if (idx4 != -1)
                    {
                        _ = UpdateDisassemnblyInspectionItem(text4);
                    }
                    break;
                case Controls.Picker.Type.UnitItem:
                    int idx5 = Element.SelectedIndex;
                    string unitName = (0 <= idx5 && idx5 < Element.ItemsSource.Count) ? Element.ItemsSource[idx5] as string : string.Empty;
                    CmnUpdateText(unitName);
                    if (idx5 != -1)
                    {
                        _ = UpdateUnitItem(unitName);
                    }
                    break;
                case Controls.Picker.Type.DialogPicker:
                    int idx = Element.SelectedIndex;
                    string text = (0 <= idx && idx < Element.ItemsSource.Count) ? Element.ItemsSource[idx] as string : string.Empty;
                    CmnUpdateText(text);
                    break;
                case Controls.Picker.Type.DatePicker:
                    string format = (Element.Checked) ? Element.CheckedFormat : Element.UncheckedFormat;
                    string date = Element.TargetDate.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
                    CmnUpdateText(date);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Null or empty text shows Element.Placeholder in gray; any other text is shown in black.
        /// </summary>
        private void CmnUpdateText(string text)
        {
            if (_picker == null)
            {
                return;
            }
            Android.Graphics.Color color = (string.IsNullOrEmpty(text)) ? Android.Graphics.Color.Gray : Android.Graphics.Color.Black;
            string output = (string.IsNullOrEmpty(text)) ? Element.Placeholder : text;
            _picker.Text = output;
            _picker.SetTextColor(color);
        }
        /// <summary>
        /// Resolves the shown name to a core code and then hands that code to the core inspection
        /// manager; the second call waits for the first.
        /// </summary>
        private async Task UpdateCoreInspectionItem(string coreNm)
        {
            var coreCd = await CoreInspectionManager.GetCoreCode(coreNm);
            await CoreInspectionManager.Instance.SetCoreProductCode(coreCd);
        }
        /// <summary>
        /// Same two-step lookup for receive inspection: the name is resolved to a code, and the
        /// inspection is updated with it.
        /// </summary>
        private async Task UpdateInspectionItem(string coreNm)
        {
            var coreCd = await ReceiveInspectionManager.GetCoreCode(coreNm);
            await ReceiveInspectionManager.Instance.UpdateInspection(coreCd);
        }
        /// <summary>
        /// Same lookup for disassembly inspection, ending in an update of the reman class for the
        /// resolved code.
        /// </summary>
        private async Task UpdateDisassemnblyInspectionItem(string coreNm)
        {
            var coreCd = await DisassemblyInspectionManager.GetCoreCode(coreNm);
            await DisassemblyInspectionManager.Instance.UpdateRemanClass(coreCd);
        }
        /// <summary>
        /// Resolves the unit name to its unit code, then updates the unit data with that code.
        /// </summary>
        private async Task UpdateUnitItem(string unitName)
        {
            var unitCode = await InstallationInspectionManager.Instance.GetUnitCode(unitName);
            await InstallationInspectionManager.Instance.UpdateUnitData(unitCode);
        }
    }
}
