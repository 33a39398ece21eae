/*
 * Auto-complete text box with extra controls for its suggestion list. A flag can make any text
 * count as enough to filter. Callers can re-run filtering or open the list from code, and can cap
 * the text length. The Back key only clears focus.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeAutoCompleteEntry : AutoCompleteTextView
    {
        /// <summary>
        /// Threshold reads and writes this field, which starts at 1.
        /// </summary>
        private int _threshold = 1;
        
        public NativeAutoCompleteEntry(Context context) : base(context)
        {

        }

        public NativeAutoCompleteEntry(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        public bool EnoughToFilterAulwaysTrue { get; set; }

        public override bool EnoughToFilter()
        {
            // While the flag is set even empty text passes, so suggestions can be filtered and
            // shown without typing.
            if(EnoughToFilterAulwaysTrue)
            {
                return true;
            }
            return base.EnoughToFilter();
        }

        public void UpdateFiltering()
        {
            var param = new Java.Lang.String(this.Text);
            // 第二引数は使わないのでテキトー
            PerformFiltering(param, -1);
        }

        public void OpenAutoCompleteList(bool hasFocused)
        {
            // Nothing happens when hasFocused is false.
            if (hasFocused)
            {
                // プログラム変更でリストが表示された時の処理
                PerformFiltering(Text, Threshold);

                ShowDropDown();
            }
        }

        public void SetMaxLength(int length)
        {
            var lengthFilter = new Android.Text.InputFilterLengthFilter(length);
            var inputFilter = new IInputFilter[] { lengthFilter };
            // SetFilters replaces every input filter on the view with this single length filter.
            this.SetFilters(inputFilter);
        }

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
        {
            // Only the Down action of the Back key is handled here; every other key or action goes
            // to the base class.
            if (keyCode != Keycode.Back || e.Action != KeyEventActions.Down)
            {
                return base.OnKeyPreIme(keyCode, e);
            }
            
            this.ClearFocus();
            // Returning true consumes the key before the input method gets it, so Back only clears
            // focus here.
            return true;
        }
    }
}
