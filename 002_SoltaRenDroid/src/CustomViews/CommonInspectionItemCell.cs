/*
 * Shows one inspection check item as a row with a title, a check box and a text field that appears
 * only for the item coded "99" while its state is 1. An adapter calls SetItem to bind the row to
 * an item and to its group and child positions. User edits are then reported through
 * OnCheckedChange and OnAfterTextChange with those positions, so the owner can find the item to
 * update. Both events also say whether the row is the checked "99" item.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SoltaRen.Models;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using System;

namespace SoltaRen.Droid.CustomViews
{
    public class CommonInspectionItemCell : RelativeLayout
    {
        TextView _title;

        CheckBox _checkBox;

        EditText _editText;

        int _groupPosition;

        int _childPosition;

        /// <summary>
        /// True only while the bound item has code "99" and state 1, which is exactly when the text
        /// field is visible; both events pass it on.
        /// </summary>
        bool _isOtherChecked;

        public CommonInspectionItemCell(Context context) : base(context)
        {
            View rootView = LayoutInflater.FromContext(context).Inflate(Resource.Layout.CommonInspectionItemCell, this);

            _title = rootView.FindViewById<TextView>(Resource.Id.title);
            _checkBox = rootView.FindViewById<CheckBox>(Resource.Id.check_box);
            _checkBox.CheckedChange += CheckedChanged;
            _editText = rootView.FindViewById<EditText>(Resource.Id.edit_text);
            _editText.AfterTextChanged += AfterTextChange;

            // The size is read from the shared app resource dictionary and applied in pixels, not
            // in scaled units.
            var fontSizeSmallMedium = Convert.ToSingle(PrismApp.Current.Resources["SmallMedium"]);
            _title.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSmallMedium);
        }

        public void SetItem(CommonInspectionItem item, int groupPosition, int childPosition)
        {
            _title.Text = item.CheckItemName;
            // The handler is unhooked around the assignment so the programmatic check does not
            // raise OnCheckedChange, which would report a reused row's new binding as a user
            // change.
            _checkBox.CheckedChange -= CheckedChanged;
            // Any state of 1 or higher checks the box; for state 2 the box is checked but the text
            // field stays hidden, because showing it needs exactly 1.
            _checkBox.Checked = 1 <= item.State;
            _checkBox.CheckedChange += CheckedChanged;
            _groupPosition = groupPosition;
            _childPosition = childPosition;

            if (item.CheckItemCode != "99")
            {
                _editText.Visibility = ViewStates.Gone;
                _isOtherChecked = false;

                return;
            }

            _editText.Visibility = ViewStates.Gone;
            _isOtherChecked = false;

            if (item.State == 1)
            {
                _editText.Visibility = ViewStates.Visible;
                _isOtherChecked = true;
            }

            // Empty content clears the field, because rows are reused.
            if (!System.String.IsNullOrEmpty(item.OtherContent))
            {
                _editText.Text = item.OtherContent;
            }
            else
            {
                _editText.Text = string.Empty;
            }
        }

        private void CheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Reports the positions stored by the last SetItem, so the owner updates the item this
            // row currently shows.
            OnCheckedChange?.Invoke(_groupPosition, _childPosition, _isOtherChecked, e.IsChecked);
        }

        void AfterTextChange(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            bool isError = false;
            // Collects every span on the text; while any UnderlineSpan is present, the change is
            // not reported to listeners.
            var spans = e.Editable.GetSpans(0, e.Editable.Length(), Java.Lang.Class.FromType(typeof(Java.Lang.Object)));
            if (spans != null)
            {
                foreach (var span in spans)
                {
                    if (span is UnderlineSpan)
                    {
                        isError = true;
                    }
                }
            }

            if (!isError)
            {
                OnAfterTextChange?.Invoke(_groupPosition, _childPosition, _isOtherChecked, e.Editable.ToString());
            }
        }

        public delegate void CheckedChangeEvent(int groupPosition, int childPosition, bool isOtherChecked, bool check);

        public event CheckedChangeEvent OnCheckedChange;

        public delegate void AfterTextChangeEvent(int groupPosition, int childPosition, bool isOtherChecked, string editText);

        public event AfterTextChangeEvent OnAfterTextChange;
    }
}
