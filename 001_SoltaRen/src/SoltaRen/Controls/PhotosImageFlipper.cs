/*
 * Adds two bindable properties to the photo flipper and a static setter for platform code.
 * IsScrolling is TwoWay, so a value written by the setter flows back to a bound view model without
 * an explicit Mode, while Invalidator is typed object so any value can be bound to it.
 */
using SoltaRen.Controls.Base;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Image flipper over inspection photos; IsScrolling is true while the user swipes.</summary>
    public class PhotosImageFlipper : PhotosImageFlipperBase<CommonInspectionPhoto>
    {
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(PhotosImageFlipper), null);
        public static readonly BindableProperty IsScrollingProperty = BindableProperty.Create(nameof(IsScrolling), typeof(bool), typeof(PhotosImageFlipper), false, BindingMode.TwoWay);

        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
        public bool IsScrolling { get => (bool)GetValue(IsScrollingProperty); set => SetValue(IsScrollingProperty, value); }

        public static void SetIsScrolling(PhotosImageFlipper view, bool isScrolling)
        {
            // A null view is ignored rather than throwing.
            if (view != null) view.IsScrolling = isScrolling;
        }
    }
}
