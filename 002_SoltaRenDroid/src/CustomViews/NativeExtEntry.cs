/*
 * An EditText that clears its own focus and consumes the key when Back is pressed before the
 * keyboard handles it; other keys behave as usual.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeExtEntry : EditText
    {
        public NativeExtEntry(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                this.ClearFocus();
                return true;
            }

            return base.OnKeyPreIme(keyCode, e);
        }
    }
}
