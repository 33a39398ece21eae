/*
 * Renders the machine search footer as an inflated native layout with search, close and
 * other-manufacturer buttons. IsShowingSearchResult sets the close button's visibility and the
 * search label. IsNextSearchable enables the search button only while results are shown.
 * ShowOtherManufactureButton is read only when an element is attached. Every button click goes to
 * ButtonClicked, which passes a ClickValue to the element's single Command.
 */
using Android.Content;
using Android.Widget;
using Android.Views;

using GarteLix.Common;

using SoltaRen.Controls.Cell;

using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.Cell.MachineSearchFooter), typeof(SoltaRen.Droid.CustomRenderers.MachineSearchFooterRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class MachineSearchFooterRenderer : ViewRenderer<MachineSearchFooter, ViewGroup>
    {
        Button _searchButton;
        Button _closeButton;
        Button _otherManufacturerButton;

        public MachineSearchFooterRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<MachineSearchFooter> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                // The layout is inflated and the buttons wired only once, and later element
                // changes reuse the same views.
                var nativeControl = (ViewGroup)LayoutInflater.FromContext(Context).Inflate(
                    Resource.Layout.NativeMachineSearchFooter, null);
                nativeControl.Touch += (sd, ev) => { ev.Handled = true; }; // これがないとタップがリストとfooter間を貫通する

                // The close and other-manufacturer labels come from translated strings here; the
                // search label is set later by UpdateIsShowingSearchResult.
                _searchButton = nativeControl.FindViewById<Button>(Resource.Id.searchButton);
                _searchButton.Click += ButtonClicked;
                _closeButton = nativeControl.FindViewById<Button>(Resource.Id.closeButton);
                _closeButton.Click += ButtonClicked;
                _closeButton.Text = Util.GetTranslateString("Button_Close");
                _otherManufacturerButton = nativeControl.FindViewById<Button>(Resource.Id.otherManufacturerButton);
                _otherManufacturerButton.Click += ButtonClicked;
                _otherManufacturerButton.Text = Util.GetTranslateString("Specified_Botton_Label");

                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                UpdateIsShowingSearchResult(Element.IsShowingSearchResult);
                // This runs after UpdateIsShowingSearchResult, so while results are shown the
                // enabled state is settled by IsNextSearchable.
                UpdateIsNextSearchable(Element.IsShowingSearchResult, Element.IsNextSearchable);
                // Invisible rather than Gone keeps the button's space in the layout while it is
                // hidden.
                _otherManufacturerButton.Visibility = Element.ShowOtherManufactureButton
                    ? ViewStates.Visible
                    : ViewStates.Invisible;
            }
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == MachineSearchFooter.IsShowingSearchResultProperty.PropertyName
                && Element != null)
            {
                UpdateIsShowingSearchResult(Element.IsShowingSearchResult);
            }

            // A change to IsNextSearchable has effect only while results are being shown; see
            // UpdateIsNextSearchable.
            if (e.PropertyName == MachineSearchFooter.IsNextSearchableProperty.PropertyName
                && Element != null)
            {
                UpdateIsNextSearchable(Element.IsShowingSearchResult, Element.IsNextSearchable);
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Leaving results mode hides the close button with Gone, so it frees its space. It also
        /// switches the label back to the search text and re-enables the search button, so a
        /// disabled state from paging does not carry over. In results mode the enabled state is
        /// left to UpdateIsNextSearchable.
        /// </summary>
        void UpdateIsShowingSearchResult(bool isShowing)
        {
            var visibleState = isShowing ? ViewStates.Visible : ViewStates.Gone;
            _closeButton.Visibility = visibleState;

            var buttonText = isShowing ? Util.GetTranslateString("Common_Next100") : Util.GetTranslateString("SearchByMachineryInfomation_Button_Search");
            _searchButton.Text = buttonText;

            if (!isShowing)
            {
                _searchButton.Enabled = true;
            }
        }
        /// <summary>
        /// Outside results mode the search button's enabled state is not touched here.
        /// </summary>
        void UpdateIsNextSearchable(bool isShowing, bool isSearchable)
        {
            if (isShowing)
            {
                _searchButton.Enabled = isSearchable;
            }
        }

        /// <summary>
        /// Which ClickValue is passed to the shared command depends on the id of the clicked view.
        /// For the search button it also depends on whether results are shown (NextSearch, else Search).
        /// </summary>
        void ButtonClicked(object sender, System.EventArgs e)
        {
            var view = sender as View;
            var id = view.Id;

            var command = Element.Command;
            // CanExecute is asked with null, not with the ClickValue, so one check gates all three
            // buttons.
            if (command == null
                || !command.CanExecute(null))
            {
                return;
            }

            // A view id outside the three cases executes nothing.
            switch (id)
            {
                case Resource.Id.closeButton:
                    {
                        command.Execute(MachineSearchFooter.ClickValue.Close);
                        break;
                    }
                case Resource.Id.searchButton:
                    {
                        command.Execute(Element.IsShowingSearchResult ? MachineSearchFooter.ClickValue.NextSearch : MachineSearchFooter.ClickValue.Search);
                        break;
                    }
                case Resource.Id.otherManufacturerButton:
                    {
                        command.Execute(MachineSearchFooter.ClickValue.OtherManufacturer);
                        break;
                    }
            }
        }
    }
}
