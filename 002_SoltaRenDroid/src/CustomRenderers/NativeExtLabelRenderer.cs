/*
 * Extends the Forms label renderer with pixel font sizing, padding, a background color and fade
 * animations. On element change the native TextView gets FontSize in raw pixels and, for an
 * ExtLabel, its padding and ControlBackgroundColor. Toggling IsVisibleUsingAnimation fades the
 * alpha in over 300 ms or out over 200 ms. The animator handlers set the element's IsVisible at
 * the start of a fade-in and at the end of a fade-out.
 */
using System;
using Android.Animation;
using Android.Views;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtLabel), typeof(NativeExtLabelRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeExtLabelRenderer : LabelRenderer
    {
        public NativeExtLabelRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                return;
            }
            float textSize = (float)Element.FontSize;
            Control.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);

            var extLabel = Element as ExtLabel;
            if (extLabel == null)
            {
                return;
            }
            int left = extLabel.PaddingLeft;
            int top = extLabel.PaddingTop;
            int right = extLabel.PaddingRight;
            int bottom = extLabel.PaddingBottom;
            Control.SetPadding(left, top, right, bottom);
            Android.Graphics.Color bgColor = extLabel.ControlBackgroundColor.ToAndroid();
            Control.SetBackgroundColor(bgColor);

            if (!extLabel.IsVisibleUsingAnimation)
            {
                // The flag is always false inside this branch, so a label created with
                // IsVisibleUsingAnimation off starts hidden with alpha 0 and IsVisible false, with
                // no animation. A label created with it on keeps its default state.
                bool isVisibleAnimation = extLabel.IsVisibleUsingAnimation;
                Control.Alpha = isVisibleAnimation ? 1f : 0f;
                Element.IsVisible = isVisibleAnimation;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                // Every text change re-applies centered alignment to the native view.
                Control.TextAlignment = Android.Views.TextAlignment.Center;
            }
            if (e.PropertyName == ExtLabel.ControlBackgroundColorProperty.PropertyName)
            {
                var extLabel = Element as ExtLabel;
                if (extLabel == null)
                {
                    return;
                }
                Android.Graphics.Color bgColor = extLabel.ControlBackgroundColor.ToAndroid();
                Control.SetBackgroundColor(bgColor);
            }

            if (e.PropertyName == ExtLabel.IsVisibleUsingAnimationProperty.PropertyName)
            {
                var extLabel = Element as ExtLabel;
                if (extLabel == null)
                {
                    return;
                }
                if (extLabel.IsVisibleUsingAnimation)
                {
                    // IsVisible turns true when the animation starts, so the view is shown while
                    // alpha rises from 0; setting it at the end would hide the whole fade.
                    ObjectAnimator animation = ObjectAnimator.OfFloat(Control, "alpha", 0f, 1f);
                    animation.AnimationStart += OnAnimationStart;
                    animation.SetDuration(300);
                    animation.Start();
                }
                else
                {
                    // IsVisible stays true until the fade-out ends, so the alpha drop can be seen
                    // before the element is hidden.
                    ObjectAnimator animation = ObjectAnimator.OfFloat(Control, "alpha", 1f, 0f);
                    animation.AnimationEnd += OnAnimationEnd;
                    animation.SetDuration(200);
                    animation.Start();
                }
            }
        }

        private void OnAnimationStart(object sender, EventArgs e)
        {
            Element.IsVisible = true;
            (sender as ObjectAnimator).Dispose();
        }

        private void OnAnimationEnd(object sender, EventArgs e)
        {
            Element.IsVisible = false;
            (sender as ObjectAnimator).Dispose();
        }


    }
}
