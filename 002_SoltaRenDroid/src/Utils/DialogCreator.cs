/*
 * Builds Android AlertDialogs for two uses: a plain list of choices, and a year/month/(day) picker
 * made from NumberPickers in an inflated layout. Both methods follow the same path. They configure
 * an AlertDialog.Builder and create the dialog, then attach the optional cancel handler and apply
 * the cancelable flag to both back-key and outside-touch cancelling. The picker variant returns
 * its pickers through ref parameters, so the caller sets their ranges and reads their values. The
 * builder is disposed once the dialog exists.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections;
using static Android.Widget.NumberPicker;

namespace SoltaRen.Droid.Utils
{
    /// <summary>
    /// Static-only helper; the private constructor keeps it from being instantiated.
    /// </summary>
    public class DialogCreator
    {
        /// <summary>
        /// 選択肢ダイアログ表示
        /// </summary>
        public static Dialog CreatePickerDialog(
            Context context = null,
            string title = null,
            string negative = null,
            EventHandler<DialogClickEventArgs> negativeEvent = null,
            bool cancelable = true,
            EventHandler cancelEvent = null,
            IList items = null,
            EventHandler<DialogClickEventArgs> clickEvent = null)
        {

            using(var builder = new AlertDialog.Builder(context))
            {
                if (!string.IsNullOrEmpty(title))
                    builder.SetTitle(title);

                // A null items list gives an empty array, so the dialog shows no rows. Each
                // element must be non-null because ToString is called on it.
                var count = items?.Count ?? 0;
                var itemsArray  = new string[count];
                for (int i = 0; i < count; i++)
                {
                    itemsArray[i] = items[i].ToString();
                }

                // The array keeps the list's order, so the Which value the click handler receives
                // is the index into items.
                builder.SetItems(itemsArray, clickEvent);
                // The negative button is added only when both its text and its handler are given;
                // either one alone is ignored.
                if (!string.IsNullOrEmpty(negative) && negativeEvent != null)
                    builder.SetNegativeButton(negative, negativeEvent);

                var dialog = builder.Create();
                if (cancelEvent != null)
                {
                    dialog.CancelEvent += cancelEvent;
                }
                dialog.SetCancelable(cancelable);
                // A tap outside closes the dialog only when it is cancelable, and then it
                // fires CancelEvent.
                dialog.SetCanceledOnTouchOutside(cancelable);
                return dialog;
            }
        }

        public static Dialog CreateDatePickerDialog(Context context,
                                                    DateTime targetDate,
                                                    ref NumberPicker year,
                                                    ref NumberPicker month,
                                                    ref NumberPicker day,
                                                    string title = null,
                                                    string positive = null,
                                                    EventHandler<DialogClickEventArgs> positiveEvent = null,
                                                    string negative = null,
                                                    EventHandler<DialogClickEventArgs> negativeEvent = null,
                                                    bool cancelable = true,
                                                    EventHandler cancelEvent = null,
                                                    EventHandler<ValueChangeEventArgs> valueChangedEvent = null,
                                                    bool notIncludeDay = false)
        {
            using (var builder = new AlertDialog.Builder(context))
            {
                var inflater = LayoutInflater.FromContext(context);
                // notIncludeDay picks the layout: DatePickerView when only year and month are
                // needed, DialogPickerTest when a day picker is also needed.
                var layoutId = notIncludeDay? Resource.Layout.DatePickerView : Resource.Layout.DialogPickerTest;

                var select = inflater.Inflate(layoutId, null) as View;

                year = select.FindViewById(Resource.Id.numberPicker1) as NumberPicker;
                // Blocking descendant focus keeps the picker's inner text field from taking focus,
                // so values change by scrolling rather than by typing.
                year.DescendantFocusability = DescendantFocusability.BlockDescendants;

                month = select.FindViewById(Resource.Id.numberPicker2) as NumberPicker;
                month.DescendantFocusability = DescendantFocusability.BlockDescendants;

                // Without a day column the day ref argument is left as the caller passed it, so it
                // must not be treated as a picker from this layout.
                if (!notIncludeDay)
                {
                    day = select.FindViewById(Resource.Id.numberPicker3) as NumberPicker;
                    day.DescendantFocusability = DescendantFocusability.BlockDescendants;
                }

                builder.SetTitle(title);
                builder.SetView(select);

                // The positive button likewise needs both text and handler; the dialog can end up
                // with no buttons at all.
                if (!string.IsNullOrEmpty(positive) && positiveEvent != null)
                    builder.SetPositiveButton(positive, positiveEvent);

                if (!string.IsNullOrEmpty(negative) && negativeEvent != null)
                    builder.SetNegativeButton(negative, negativeEvent);

                var dialog = builder.Create();
                if (cancelEvent != null)
                {
                    dialog.CancelEvent += cancelEvent;
                }
                dialog.SetCancelable(cancelable);
                dialog.SetCanceledOnTouchOutside(cancelable);
                return dialog;
            }
        }

        private DialogCreator()
        {
        }

        private void DefaultCanceled(object sender, EventArgs e)
        {
        }
    }
}
