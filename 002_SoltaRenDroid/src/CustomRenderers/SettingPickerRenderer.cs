/*
 * Shows SettingPicker as an inflated row with a bold title on the left and the current value
 * beside it, and turns a tap on the row into a pick from a list dialog. On each click any earlier
 * dialog is disposed, and a new AlertDialog is built from the current ItemsSource. Picking an
 * entry shows its text, stores its index in Element.Value and runs Command with that index when
 * CanExecute allows it. A Value below zero shows Placeholder instead. The title's width follows
 * the element's Width, and the dialog is disposed and cleared when it is dismissed.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SettingPicker), typeof(SettingPickerRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class SettingPickerRenderer : ViewRenderer<SettingPicker, ViewGroup>
	{
		/// <summary>
		/// Holds the dialog from the latest click, and is reset to null by OnDismiss.
		/// </summary>
		private Dialog _dialog;
		private TextView _title;
		private Android.Widget.RelativeLayout _wrapper;
		private TextView _value;
		private ImageView _image;

		public SettingPickerRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<SettingPicker> e)
		{
			base.OnElementChanged(e);

			if (Control == null)
			{
				var layout = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.setting_picker, null) as ViewGroup;
				if (layout == null)
				{
					// If the inflated view is not a ViewGroup, no native control is set.
					return;
				}

				_title = layout.FindViewById<TextView>(Resource.Id.Setting_Title);
				if (_title != null)
				{
					_title.Typeface = Typeface.DefaultBold;
					_title.SetTextColor(Android.Graphics.Color.Black);
				}
				_wrapper = layout.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.Picker_Wrapper);
				_wrapper.Click += OnClick;
				_value = layout.FindViewById<TextView>(Resource.Id.Picker_Value);
				_value.SetTextColor(Android.Graphics.Color.Black);
				_image = layout.FindViewById<ImageView>(Resource.Id.Picker_Image);
				float scale = Resources.DisplayMetrics.ScaledDensity;
				// The icon is 20 units wide, scaled by density, so a ScaledDensity of 2 gives 40
				// px.
				_image.LayoutParameters.Width = (int)(20 * scale);

				SetNativeControl(layout);
			}

			// Init values
			if (e.NewElement != null)
			{
				_title.SetTextSize(ComplexUnitType.Px, (float)Element.TitleSize);
				_title.Text = Element.Title;
				_value.SetTextSize(ComplexUnitType.Px, (float)Element.ValueTextSize);

				var value = Element.Value;
				// A negative Value means nothing is selected yet.
				if (value < 0)
				{
					_value.Text = Element.Placeholder;
				}
				else
				{
					_value.Text = Element.ItemsSource[value].ToString();
				}
			}

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == VisualElement.WidthProperty.PropertyName)
			{
				WidthUpdated();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				Util.CleanupView(_title);
			}
		}

		private void WidthUpdated()
		{
			if (Element == null)
			{
				return;
			}

			float scale = Resources.DisplayMetrics.ScaledDensity;
			// The title takes 45 percent of the scaled width, so a Width of 300 at scale 2 gives
			// 270 px.
			double titleWidth = Element.Width * scale * 0.45f;
			_title.LayoutParameters.Width = (int)titleWidth;
		}

		private void CreateDialog()
		{
			using (var dialogBuilder = new AlertDialog.Builder(Context))
			{
				var source = Element.ItemsSource;
				// A null ItemsSource gives an empty list instead of throwing.
				var options = new string[source?.Count ?? 0];
				for (var i = 0; i < options.Length; i++)
				{
					options[i] = source[i].ToString();
				}

				var title = Element.DialogTitle;
				dialogBuilder.SetTitle(title);
				dialogBuilder.SetItems(options, (o, args) =>
				{
					int index = args.Which;
					object selection = Element.ItemsSource[index];
					_value.Text = selection.ToString();
					Element.Value = index;

					ICommand command = Element.Command;
					if (command != null && command.CanExecute(index))
					{
						// The command gets the selected index, not the selected item.
						command.Execute(index);
					}
				});

				_dialog = dialogBuilder.Create();
				_dialog.DismissEvent += OnDismiss;
			}
			// Tapping outside the dialog cancels it, which dismisses it and so runs OnDismiss.
			_dialog.SetCanceledOnTouchOutside(true);
		}

		private void OnClick(object sender, EventArgs e)
		{
			// Any earlier dialog is disposed first, so each click builds its list from the current
			// ItemsSource.
			_dialog?.Dispose();

			CreateDialog();
			_dialog.Show();
		}

		private void OnDismiss(object sender, EventArgs e)
		{
			if (_dialog == null)
			{
				return;
			}

			_dialog.Dispose();
			_dialog = null;
		}
	}
}
