/*
 * Renders the home-position setting as an inflated layout with a title, a checkbox, a last-update
 * line, an address and an image button. The checkbox writes its state to Element.Value and mirrors
 * it in the button's Selected state, and the button runs the element's Command. Changes to
 * Address, UpdateDate and CanUseLocationInfo are pushed to the views after attach. Dispose
 * releases each view and clears its field.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Views;

using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Droid.Utils;

using Xamarin.Forms.Platform.Android;
using CheckBox = Android.Widget.CheckBox;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.SettingHomePosition), typeof(SoltaRen.Droid.CustomRenderers.SettingHomePositionRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class SettingHomePositionRenderer : ViewRenderer<SettingHomePosition, ViewGroup>
    {
        TextView _title;
        CheckBox _checkbox;
        TextView _update;
        TextView _address;
        ImageButton _button;

        public SettingHomePositionRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SettingHomePosition> e)
        {
            base.OnElementChanged(e);
            // Views are looked up and handlers attached only when no native control exists yet, so
            // they are wired once per renderer.
            if (Control == null)
            {
                if (!(LayoutInflater.FromContext(Context).Inflate(
                        Resource.Layout.NativeSettingHomePositionControl, null) is ViewGroup nativeControl))
                {
                    return;
                }
                _title = nativeControl.FindViewById<TextView>(Resource.Id.title);
                _title.SetTextColor(Color.Black);

                _checkbox = nativeControl.FindViewById<CheckBox>(Resource.Id.checkbox);
                _checkbox.SetTextColor(Color.Black);
                _checkbox.CheckedChange += OnCheckedChange;

                _update = nativeControl.FindViewById<TextView>(Resource.Id.update);
                _update.SetTextColor(Color.Black);

                _address = nativeControl.FindViewById<TextView>(Resource.Id.address);
                _address.SetTextColor(Color.Black);

                _button = nativeControl.FindViewById<ImageButton>(Resource.Id.imgbutton);
                // A tap on the image button only runs the command; it does not change Value.
                _button.Click += OnClick;

                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                // TitleSize, in pixels, is shared by the title, the checkbox and the address; only
                // the update line uses SubTextSize.
                var size = (float)Element.TitleSize;
                _title.SetTextSize(ComplexUnitType.Px, size);
                _title.Text = Element.Title;

                _checkbox.SetTextSize(ComplexUnitType.Px, size);
                // The checkbox can be used only when location info is allowed.
                _checkbox.Enabled = Element.CanUseLocationInfo;
                _checkbox.Text = Element.CheckBoxTitle;
                _checkbox.Checked = Element.Value;
                _checkbox.Enabled = Element.CanUseLocationInfo;

                // The button's Selected state starts from Value, and OnCheckedChange keeps it in
                // step afterwards.
                _button.Selected = Element.Value;

                _address.SetTextSize(ComplexUnitType.Px, size);
                _address.Text = Element.Address;

                var subTextSize = (float)Element.SubTextSize;
                _update.SetTextSize(ComplexUnitType.Px, subTextSize);

                UpdateDate();
            }

            // Invalidate runs on every element change to redraw the control with the new values.
            Control.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == SettingHomePosition.AddressProperty.PropertyName)
            {
                _address.Text = Element.Address;
            }
            if (e.PropertyName == SettingHomePosition.UpdateDateProperty.PropertyName)
            {
                UpdateDate();
            }
            if (e.PropertyName == SettingHomePosition.CanUseLocationInfoProperty.PropertyName
                && Element != null)
            {
                _checkbox.Enabled = Element.CanUseLocationInfo;
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Each field is checked before cleanup and then set to null, so a second dispose
                // skips the views.
                if (_title != null)
                {
                    _title.CleanupView();
                }
                _title = null;
                if (_checkbox != null)
                {
                    _checkbox.CleanupView();
                }
                _checkbox = null;
                if (_update != null)
                {
                    _update.CleanupView();
                }
                _update = null;
                if (_address != null)
                {
                    _address.CleanupView();
                }
                _address = null;
                if (_button != null)
                {
                    _button.CleanupView();
                }
                _button = null;
            }
        }

        /// <summary>
        /// This goes from checkbox to element only: the new state is stored in Value and shown on
        /// the button.
        /// </summary>
        void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Element.Value = e.IsChecked;
            _button.Selected = e.IsChecked;
        }
        void OnClick(object sender, EventArgs e)
        {
            // The command gets null for both CanExecute and Execute.
            var command = Element.Command;
            if (command == null
                || !command.CanExecute(null))
            {
                return;
            }
            command.Execute(null);
        }
        void UpdateDate()
        {
            if (Element == null)
            {
                return;
            }

            string dateString = Element.UpdateDate;

            // Parsing only decides which text to show. parsedDate is not used, and the date shown
            // is the original string. A null or unparsable string shows the not-acquired text
            // instead.
            var result = DateTime.TryParse(dateString, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out DateTime parsedDate);

            _update.Text = result
                ? string.Format(GarteLix.Common.Util.GetTranslateString("Common_LastUpdateDate"), dateString)
                : GarteLix.Common.Util.GetTranslateString("Common_Unaquired");
        }
    }
}
