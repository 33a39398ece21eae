/*
 * Declares the bindable state of an image grid: a list of selected path strings, a pop-up flag and
 * an item count. All three are one-way, so the view model sets them and nothing is written back.
 * ItemsSource starts null, IsShowPopup false and CurrentItemCount 0.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Grid of gallery images; ItemsSource holds the selected paths.</summary>
    public class GalleryView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList<string>), typeof(GalleryView), null);
        public static readonly BindableProperty IsShowPopupProperty = BindableProperty.Create(nameof(IsShowPopup), typeof(bool), typeof(GalleryView), false);
        /// <summary>
        /// A plain int with no validation callback, so any value, even one that disagrees with
        /// ItemsSource's count, is stored as given.
        /// </summary>
        public static readonly BindableProperty CurrentItemCountProperty = BindableProperty.Create(nameof(CurrentItemCount), typeof(int), typeof(GalleryView), 0);

        public IList<string> ItemsSource { get => (IList<string>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public bool IsShowPopup { get => (bool)GetValue(IsShowPopupProperty); set => SetValue(IsShowPopupProperty, value); }
        public int CurrentItemCount { get => (int)GetValue(CurrentItemCountProperty); set => SetValue(CurrentItemCountProperty, value); }
    }
}
