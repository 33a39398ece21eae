/*
 * Renders the location-search footer as an inflated Android layout with a machine-count text, a
 * search-radius value with a selector, a re-search button and an other-manufacturer button.
 * OnElementChanged inflates and wires the views once, then copies text size, radius and count from
 * the element. Both buttons go through one handler, which executes the element's Command with a
 * ButtonType picked by view id. The selector opens a list dialog that writes the chosen radius
 * index back to the element. Height changes split the element height into pixel heights for the
 * text and for the selector and buttons.
 */
using System;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls.Cell;
using SoltaRen.Consts;
using SoltaRen.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Content;
using GarteLix.Common;

[assembly: ExportRenderer(typeof(LocationSearchFooter), typeof(LocationSearchFooterRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class LocationSearchFooterRenderer : ViewRenderer<LocationSearchFooter, ViewGroup>
    {

        /// <summary>
        /// The bottom spacer's pixel height is subtracted from the available height in
        /// OnHeightChanged.
        /// </summary>
        private Space _spLT;
        private Space _spRB;

        private TextView _text;
        private TextView _value;
        private Android.Widget.Button _searchButton;
        private Android.Widget.RelativeLayout _selector;
        private Android.Widget.Button _otherManufacturerButton;
        private Dialog _dialog;

        public LocationSearchFooterRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<LocationSearchFooter> e)
        {
            base.OnElementChanged(e);

            // Views are inflated and handlers attached only while no native control exists, so a
            // renderer reused for a new element keeps its views and subscriptions.
            if (Control is null)
            {
                var viewGroup = (ViewGroup)LayoutInflater.FromContext(Context).Inflate(Resource.Layout.ExtFooter, null);
                // Marks every touch on the footer root as handled, so touches landing on the
                // footer are consumed there rather than passed on.
                viewGroup.Touch += (sd, ev) => {
                    ev.Handled = true;
                };

                _text = viewGroup.FindViewById<TextView>(Resource.Id.text);
                _value = viewGroup.FindViewById<TextView>(Resource.Id.value);
                _searchButton = viewGroup.FindViewById<Android.Widget.Button>(Resource.Id.searchButton);
                _searchButton.Click += ButtonClicked;
                _searchButton.Text = Util.GetTranslateString("SearchByLocation_Button_re_search");
                _selector = viewGroup.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.value_selector);
                _selector.Click += SelectorClicked;
                _otherManufacturerButton = viewGroup.FindViewById<Android.Widget.Button>(Resource.Id.otherManufacturerButton);
                _otherManufacturerButton.Click += ButtonClicked;
                _otherManufacturerButton.Text = Util.GetTranslateString("Specified_Botton_Label");
                _spLT = viewGroup.FindViewById<Space>(Resource.Id.sp_lt);
                _spRB = viewGroup.FindViewById<Space>(Resource.Id.sp_rb);

                SetNativeControl(viewGroup);
            }
            if (e.NewElement != null)
            {
                // TextSize is applied in raw pixels (ComplexUnitType.Px), with no density scaling.
                float textSize = (float)Element.TextSize;
                _text.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);
                _value.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);

                // SearchRadius is an index into DisplayNames, and the selector dialog writes the
                // same index back, so it must stay within that array.
                _value.Text = LocationSearchRadius.DisplayNames[Element.SearchRadius];

                UpdateText();
                // Invisible rather than Gone, so the hidden button still holds its place in the
                // layout.
                _otherManufacturerButton.Visibility = Element.ShowOtherManufactureButton ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == LocationSearchFooter.MachineCountProperty.PropertyName)
            {
                UpdateText();
            }
            if (e.PropertyName == VisualElement.HeightProperty.PropertyName && Element != null)
            {
                OnHeightChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void UpdateText()
        {
            if (Element == null)
            {
                return;
            }
            int num = Element.MachineCount;
            string messageTemplate = Util.GetTranslateString("Common_Regex_MachineCount");
            _text.Text = String.Format(messageTemplate, num);
        }

        private void ButtonClicked(object sender, EventArgs e)
        {
            // The sender's view id picks the ButtonType passed to Command; nothing runs if the
            // command is null or CanExecute(null) is false.
            var command = Element.Command;
            if (command != null && command.CanExecute(null))
            {
                int resId = (sender as Android.Views.View).Id;
                if (resId == Resource.Id.otherManufacturerButton)
                {
                    command.Execute(LocationSearchFooter.ButtonType.OtherManufacturer);
                }
                else if (resId == Resource.Id.searchButton)
                {
                    command.Execute(LocationSearchFooter.ButtonType.ReSearch);
                }
            }
        }

        private void SelectorClicked(object sender, EventArgs e)
        {
            // A new dialog is built on every selector click, and tapping outside it cancels it.
            _dialog = CreateDialog();
            _dialog.CancelEvent += DialogCanceled;
            _dialog.SetCanceledOnTouchOutside(true);
            _dialog.Show();
        }

        private Dialog CreateDialog()
        {
            using (AlertDialog.Builder builder = new AlertDialog.Builder(Context))
            {
                String title = Util.GetTranslateString("Title_SelectSearchRadius");
                builder.SetTitle(title);
                // The tapped position becomes SearchRadius and its display name is shown, e.g.
                // tapping the third entry sets SearchRadius to 2.
                builder.SetItems(LocationSearchRadius.DisplayNames, (o, args) => {
                    int id = args.Which;
                    _value.Text = LocationSearchRadius.DisplayNameOf(id);
                    Element.SearchRadius = id;
                });
                builder.SetNegativeButton(Android.Resource.String.Cancel, (o, args) => { });
                return builder.Create();
            }
        }

        private void DialogCanceled(object sender, EventArgs e)
        {
        }

        private void OnHeightChanged()
        {
            // A negative height means no size has been assigned yet, so nothing is resized.
            if (Element.Height < 0)
            {
                return;
            }


            float density = Context.Resources.DisplayMetrics.Density;
            // Height is in device-independent units and the spacer in pixels, so the spacer is
            // divided by density and each half multiplied back. Example: Height 100, density 2, a
            // 20 px spacer gives h = 90 and 90 px for the text and for each control.
            double h = Element.Height - _spRB.LayoutParameters.Height / density;

            int textH = (int)(h * 0.5f * density);
            int upperH = (int)(h * 0.5f * density);
            _text.LayoutParameters.Height = textH;
            _selector.LayoutParameters.Height = upperH;
            _searchButton.LayoutParameters.Height = upperH;
            _otherManufacturerButton.LayoutParameters.Height = upperH;
        }

    }
}
