/*
 * Adapts the shared list control to the native Android list. Once the native list exists, it gets
 * a selector drawable drawn above the rows, and its scroll events feed the element's IsScrolling
 * flag so shared code can tell when the list is moving.
 */
using System.ComponentModel;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomViews;
using Xamarin.Forms.Platform.Android;
using Object = Java.Lang.Object;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.ExtListView), typeof(SoltaRen.Droid.CustomRenderers.ExtListViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class ExtListViewRenderer : Xamarin.Forms.Platform.Android.ListViewRenderer
	{
		public ExtListViewRenderer(Android.Content.Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
		{
			base.OnElementChanged(e);

			if (Control == null) return;

			Control.SetSelector(Resource.Drawable.selectable);
			Control.SetDrawSelectorOnTop(true);

			Control.ScrollStateChanged += OnScrollStateChanged;
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
		}

		/// <summary>
		/// Idle is scroll state 0, so touch scrolling and flinging both count as scrolling until
		/// the list settles.
		/// </summary>
		void OnScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
		{
			(Element as ExtListView).IsScrolling = 0 != e.ScrollState;
		}
	}
}
