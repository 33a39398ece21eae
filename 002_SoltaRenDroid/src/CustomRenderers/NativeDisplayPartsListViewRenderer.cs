/*
 * Connects the shared parts list control to a custom native view. The renderer creates the view
 * once and passes itself in, so the view can report clicks, the chosen parts and scrolling back
 * through the public methods here, which forward to static helpers on the shared control. In the
 * other direction, the items source and current parts are pushed into the native view when an
 * element is attached and again when the matching properties change, and each push is followed by
 * a redraw.
 */
using System.ComponentModel;
using Android.Content;
using SoltaRen.Controls;
using SoltaRen.Consts;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using SoltaRen.Utils;
using Xamarin.Forms.Platform.Android;
using static SoltaRen.Controls.DisplayPartsListView;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.DisplayPartsListView), typeof(SoltaRen.Droid.CustomRenderers.NativeDisplayPartsListViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class NativeDisplayPartsListViewRenderer : ViewRenderer<DisplayPartsListView, NativeDisplayPartsListView>
	{
		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		public NativeDisplayPartsListViewRenderer(Android.Content.Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<DisplayPartsListView> e)
		{
			base.OnElementChanged(e);
			if (Control == null)
			{
				var control = new NativeDisplayPartsListView(Context, this);
				control.Initialize();

				SetNativeControl(control);
			}

			if (e.NewElement != null)
			{
				UpdateItemsSource();
				UpdateCurrentParts();
			}

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == DisplayPartsListView.ItemsSourceProperty.PropertyName)
			{
				UpdateItemsSource();
				Control.Invalidate();
			}
			// A null CurrentParts is ignored here, but a change of Invalidator re-pushes whatever
			// CurrentParts holds, null included, and then redraws.
			if (e.PropertyName == CurrentPartsProperty.PropertyName && Element.CurrentParts != null)
			{
				UpdateCurrentParts();
				Control.Invalidate();
			}
			if (e.PropertyName == InvalidatorProperty.PropertyName)
			{
				UpdateCurrentParts();
				Control.Invalidate();
			}
		}

		/// <summary>
		/// Called from the native view, which received this renderer at construction; each of these
		/// three methods forwards straight to a static helper on the shared control with the
		/// current Element.
		/// </summary>
		public void OnItemClicked(ClickResult result)
		{
			DisplayPartsListView.OnItemClicked(Element, result);
		}

		public void SetCurrentParts(Parts parts)
		{
			DisplayPartsListView.SetCurrentParts(Element, parts);
		}

		public void UpdatePartsScrollingState(bool isScrolling)
		{
			DisplayPartsListView.SetIsPartsScrolling(Element, isScrolling);
		}

		void UpdateItemsSource()
		{
			if (IsDebugLog) Logger.Log(Logger.Level.DEBUG, null, $"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName} {System.Reflection.MethodBase.GetCurrentMethod().Name}");
			if (Element == null) return;
			Control.SetItemsSource(Element.ItemsSource);
		}

		void UpdateCurrentParts()
		{
			if (IsDebugLog) Logger.Log(Logger.Level.DEBUG, null, $"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName} {System.Reflection.MethodBase.GetCurrentMethod().Name}");
			if (Element == null) return;
			Control.SetCurrentParts(Element.CurrentParts);
		}
	}
}
