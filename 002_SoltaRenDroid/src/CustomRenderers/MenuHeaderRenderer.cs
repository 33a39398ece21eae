/*
 * Renders the MenuHeader control by inflating a native layout once and showing
 * Config.MenuHeaderName in its title TextView at 28 dp. The native view is built only when no
 * control exists yet, so later element changes reuse it, and no other property of the element is
 * read.
 */
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using KeyboardExtensions = Xamarin.Forms.Platform.Android.KeyboardExtensions;
using Util = SoltaRen.Droid.Utils.Util;

[assembly: ExportRenderer(typeof(MenuHeader), typeof(MenuHeaderRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class MenuHeaderRenderer : ViewRenderer<MenuHeader, ViewGroup>
    {
        private TextView _text = null!;

        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        public MenuHeaderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<MenuHeader> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                // If the inflated root is not a ViewGroup, the method returns without setting any
                // native control.
                if (LayoutInflater.FromContext(Context)!.Inflate(Resource.Layout.MenuHeader, null)
                    is not ViewGroup view) return;

                _text = view.FindViewById<TextView>(Resource.Id.tvMenuHeader);
                _text.Text = Config.MenuHeaderName;
                _text.SetTextSize(ComplexUnitType.Dip, 28f);

                SetNativeControl(view);
            }
        }
    }
}
