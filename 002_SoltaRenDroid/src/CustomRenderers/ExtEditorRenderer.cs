/*
 * Sizes an Android editor to fit its text: it sets the text size in sp from the element's FontSize
 * and a drawable background, then writes a HeightRequest based on the native line count. On attach
 * and on every Text change, a background task waits briefly and posts OnTextUpdate to the main
 * thread, so LineCount is read after the view has had time to lay out the text. _lineCnt keeps the
 * last count between those calls, so an unchanged count skips the height update.
 */
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

using SoltaRen.Droid;

using Android.Content;
using Android.Widget;
using Android.Views;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.ExtEditor), typeof(SoltaRen.Droid.CustomRenderers.ExtEditorRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class ExtEditorRenderer : EditorRenderer
    {
        int _lineCnt
        {
            get;
            set;
        }

        public ExtEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                return;
            }
            var fSize = (float)Element.FontSize;
            Control.SetTextSize(Android.Util.ComplexUnitType.Sp, fSize);
            Control.SetBackgroundResource(Resource.Drawable.Editor);

            System.Threading.Tasks.Task.Run(() => {
                System.Threading.Thread.Sleep(100);
                Xamarin.Forms.Device.BeginInvokeOnMainThread(OnTextUpdate);
            });
        }

        protected override void OnElementPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Xamarin.Forms.Editor.TextProperty.PropertyName
                && Element != null)
            {
                System.Threading.Tasks.Task.Run(() => {
                    System.Threading.Thread.Sleep(50);
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(OnTextUpdate);
                });
            }
        }
        void OnTextUpdate()
        {
            // The update is posted to the main thread, so the renderer may be disposed by then.
            if (Control == null || Element == null)
            {
                return;
            }
            int lineNum = Control.LineCount;
            // A count of zero never counts as unchanged, so a read taken before layout is retried
            // on the next update.
            if (_lineCnt == lineNum && _lineCnt != 0 && lineNum != 0)
            {
                return; // テキストの行数が同じ場合はheightRequest更新をスキップ
            }
            _lineCnt = lineNum;

            int height = Control.LineHeight;
            // Three spare lines are added, with a floor of four: 2 lines give 5, and 0 lines give
            // 4.
            int nlined = System.Math.Max(lineNum + 3, 4);

            int wHeight = nlined * height;
            var density = Resources.DisplayMetrics.ScaledDensity;
            // LineHeight is in pixels, so dividing by ScaledDensity converts it to Forms units: 5
            // lines of 40 px at density 2 give 100.
            Element.HeightRequest = (wHeight / density);
        }
    }
}
