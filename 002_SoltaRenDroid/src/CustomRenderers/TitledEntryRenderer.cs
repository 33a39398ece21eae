/*
 * Renders TitledEntry as an inflated layout with a bold title, a red caution line and a
 * NativeExtEntry field between two spacers. OnElementChanged builds the views once, then applies
 * every element property in turn; after that only Text, IsCautionVisible, Height and IsVisible
 * changes are tracked. Text moves from the element to the field whenever Text changes, but back to
 * the element only when the field loses focus, through TitledEntry.UpdateTextProperty. While the
 * field has focus, the EditorAction handler is attached, so pressing Done clears focus and runs
 * the same commit path.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using Android.Views.InputMethods;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Text;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using SoltaRen.Utils;
using Util = SoltaRen.Droid.Utils.Util;

[assembly: ExportRenderer(typeof(TitledEntry), typeof(TitledEntryRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class TitledEntryRenderer : ViewRenderer<TitledEntry, ViewGroup>
    {

        private TextView _title;
        private TextView _sub;
        private NativeExtEntry _entry;
        private Space _spLT;
        private Space _spRB;

        public TitledEntryRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TitledEntry> e)
        {
            base.OnElementChanged(e);

            if (Control is null)
            {
                // Lookups are null-conditional, and each view is configured only if it was found.
                var result = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.TitledEntry, null) as ViewGroup;
                _title = result?.FindViewById(Resource.Id.title) as TextView;
                if (_title != null)
                {
                    _title.Typeface = Typeface.DefaultBold;
                }
                _sub = result?.FindViewById(Resource.Id.sub) as TextView;
                if (_sub != null)
                {
                    _sub.SetTextColor(Android.Graphics.Color.Red);
                }
                _entry = result?.FindViewById<NativeExtEntry>(Resource.Id.entry);
                if (_entry != null)
                {
                    // Done is the action EditorAction checks for to end editing.
                    _entry.ImeOptions = ImeAction.Done;
                    _entry.FocusChange += FocusChangedAction;
                }
                _spLT = result?.FindViewById<Android.Widget.Space>(Resource.Id.sp_lt);
                _spRB = result?.FindViewById<Android.Widget.Space>(Resource.Id.sp_rb);
                
                SetNativeControl(result);
            }
            if (e.NewElement != null)
            {
                // OnTextChanged runs before OnTitleChanged, which clears the field when Text is
                // "0"; in the other order the "0" would be written back after clearing.
                OnTextChanged();
                OnTextColorChanged();
                OnTextFontSizeChanged();
                OnTitleChanged();
                OnTitleColorChanged();
                OnTitleFontSizeChanged();
                OnCautionChanged();
                OnPlaceholderChanged();
                OnPlaceholderColorChanged();
                CautionVisibilityChanged();
                SingleLineModeChanged();
                UpdateInputType();
                // A Limit of 0 or less adds no length filter.
                if (0 < Element.Limit)
                {
                    SetMaxLength(Element.Limit);
                }
            }

            Control.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);


            if (e.PropertyName == TitledEntry.TextProperty.PropertyName)
            {
                OnTextChanged();
            }

            if (e.PropertyName == TitledEntry.IsCautionVisibleProperty.PropertyName)
            {
                CautionVisibilityChanged();
            }

            if (e.PropertyName == VisualElement.HeightProperty.PropertyName && Element != null)
            {
                OnHeightChanged();
            }

            // Visibility changes also re-split the title and field heights, just as Height changes
            // do.
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName && Element != null)
            {
                OnHeightChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Handlers are detached only on explicit disposal. Removing a handler that was never
            // attached does nothing, so EditorAction can be removed whether or not the field had
            // focus.
            if (disposing)
            {
                Util.CleanupView(_title);
                Util.CleanupView(_sub);

                if (_entry != null)
                {
                    _entry.FocusChange -= FocusChangedAction;
                    _entry.EditorAction -= EditorAction;
                }
                Util.CleanupView(_entry);
            }
        }

        private void EditorAction(object sender, Android.Widget.TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                _entry.ClearFocus();
                return;
            }

        }

        private void FocusChangedAction(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            var extEntry = sender as NativeExtEntry;
            if (extEntry == null)
            {
                return;
            }
            // Losing focus detaches EditorAction, hides the keyboard and commits the field's text
            // to the element. Gaining focus attaches it, so Done is acted on only while editing.
            if (!e.HasFocus)
            {
                extEntry.EditorAction -= EditorAction;
                Util.HideSoftInput(Context, extEntry);
                TitledEntry.UpdateTextProperty(Element, _entry.Text);
            }
            else
            {
                extEntry.EditorAction += EditorAction;
            }
        }
        private void SetMaxLength(int length)
        {
            // SetFilters replaces any existing filters with this single length filter, which stops
            // input beyond length characters.
            IInputFilter lengthFilter = new InputFilterLengthFilter(length);
            IInputFilter[] filters = new IInputFilter[] { lengthFilter };
            _entry.SetFilters(filters);
        }

        private void UpdateInputType()
        {
            if (Element == null)
            {
                return;
            }

            Keyboard virtualKeyboard = Element.Keyboard;
            // ToInputType converts the Forms Keyboard into Android input-type flags for the field.
            _entry.InputType = virtualKeyboard.ToInputType();
        }

        private void CautionVisibilityChanged()
        {
            if (Element == null)
            {
                return;
            }
            // Invisible keeps the caution's space reserved, so showing it does not shift the
            // layout.
            ViewStates visibility = (Element.IsCautionVisible) ? ViewStates.Visible : ViewStates.Invisible;
            _sub.Visibility = visibility;
        }

        private void SingleLineModeChanged()
        {
            if (Element == null)
            {
                return;
            }
            var isSingleLine = Element.IsSingleLine;
            _entry.SetSingleLine(isSingleLine);
        }

        private void OnTextChanged()
        {
            if (Element == null)
            {
                return;
            }
            _entry.Text = Element.Text;
        }

        private void OnTitleChanged()
        {
            if (Element == null)
            {
                return;
            }
            _title.Text = Element.Title;

            // A Text of "0" is shown as an empty field, so the placeholder hint appears instead;
            // this runs only from OnElementChanged.
            if (Element.Text == "0")
            {
                _entry.Text = null;
            }
        }

        private void OnCautionChanged()
        {
            if (Element == null)
            {
                return;
            }
            _sub.Text = Element.Caution;
        }

        private void OnPlaceholderChanged()
        {
            if (Element == null)
            {
                return;
            }
            _entry.Hint = Element.Placeholder;
        }

        private void OnTextFontSizeChanged()
        {
            if (Element == null)
            {
                return;
            }
            float textSize = (float)Element.TextSize;
            _entry.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);
        }

        private void OnTitleFontSizeChanged()
        {
            if (Element == null)
            {
                return;
            }
            float titleSize = (float)Element.TitleSize;
            _title.SetTextSize(Android.Util.ComplexUnitType.Px, titleSize);
            // The caution size is applied together with the title size, both in raw pixels.
            float captionSize = (float)Element.CautionSize;
            _sub.SetTextSize(Android.Util.ComplexUnitType.Px, captionSize);
        }

        private void OnTextColorChanged()
        {
            if (Element == null)
            {
                return;
            }
            _entry.SetTextColor(Element.TextColor.ToAndroid());
        }

        private void OnTitleColorChanged()
        {
            if (Element == null)
            {
                return;
            }
            _title.SetTextColor(Element.TitleColor.ToAndroid());
        }

        private void OnPlaceholderColorChanged()
        {
            if (Element == null)
            {
                return;
            }
            _entry.SetHintTextColor(Element.PlaceholderColor.ToAndroid());
        }

        private void OnHeightChanged()
        {
            if (Element.Height < 0)
            {
                return;
            }

            float density = Context.Resources.DisplayMetrics.Density;
            // Height is in device-independent units and the spacers are in pixels, so both spacers
            // are divided by density before subtracting. The rest is split 40/60 and multiplied
            // back. Example: Height 60, density 3 and two 30 px spacers give h = 40, a 48 px title
            // and a 72 px field.
            double h = Element.Height - 
                _spLT.LayoutParameters.Height / density - 
                _spRB.LayoutParameters.Height/ density;

            int titleH = (int)(h * 0.4f * density);
            int entryH = (int)(h * 0.6f * density);

            _title.LayoutParameters.Height = titleH;
            _entry.LayoutParameters.Height = entryH;
        }

        private async Task UpdateDelivery(String officeCode)
        {
            await SuggestDeliveryInfoManeger.GetInstance().SetSuggestOrderNo(officeCode);
        }

    }
}
