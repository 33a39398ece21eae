/*
 * ImageView that measures both dimensions with the height constraint.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace SoltaRen.Droid.CustomViews
{
    public class SquareImageView : ImageView
    {
        public SquareImageView(Context context) : base(context)
        {
        }

        public SquareImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The height spec is passed for both dimensions, so the width is measured under the
            // same constraint as the height.
            base.OnMeasure(heightMeasureSpec, heightMeasureSpec);
        }
    }
}
