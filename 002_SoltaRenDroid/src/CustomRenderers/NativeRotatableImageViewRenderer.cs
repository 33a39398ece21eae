/*
 * Hosts a native rotatable image view for the shared control. When an element is attached, its
 * image path and rotation are pushed once. After that, a new image path or rotation is pushed
 * whenever it changes, while a change of the Invalidator property only forces a redraw and
 * re-reads neither value.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Views;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;
using Object = Java.Lang.Object;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.RotatableImageView), typeof(SoltaRen.Droid.CustomRenderers.NativeRotatableImageViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class NativeRotatableImageViewRenderer : ViewRenderer<RotatableImageView, NativeRotatableImageView>
	{
		public NativeRotatableImageViewRenderer(Android.Content.Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<RotatableImageView> e)
		{
			base.OnElementChanged(e);
			if (Control == null)
			{
				var control = new NativeRotatableImageView(Context);
				SetNativeControl(control);
			}

			if (e.NewElement != null)
			{
				// The image and the rotation are pushed when the element is set; later changes
				// arrive through OnElementPropertyChanged.
				UpdateImage();
				UpdateRotateDegree();
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == RotatableImageView.ImagePathProperty.PropertyName)
				UpdateImage();
			// Invalidator carries no data for this view; any change to it just asks the native
			// view to redraw.
			if (e.PropertyName == RotatableImageView.InvalidatorProperty.PropertyName)
				Control.Invalidate();
			if (e.PropertyName == RotatableImageView.RotateDegreesProperty.PropertyName)
				UpdateRotateDegree();
		}

		void UpdateImage()
		{
			var val = Element?.ImagePath;
			// A null or empty path is skipped, so the view keeps showing the previously set image
			// instead of being cleared.
			if (string.IsNullOrEmpty(val)) return;
			Control.SetImagePath(val);
		}

		void UpdateRotateDegree()
		{
			if (Element == null) return;
			Control.SetRotateDegrees(Element.RotateDegrees);
		}
	}
}
