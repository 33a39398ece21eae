/*
 * Base view for a photo flipper control that declares three bindable properties and no layout of
 * its own: the list of items to page through, the selected photo and a command. Each CLR property
 * reads and writes its BindableProperty through GetValue and SetValue. Values set from bindings,
 * styles or code therefore all go through the same store, and each reads as null until set.
 */
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls.Base
{
    public class PhotosImageFlipperBase<T> : View
    {
        public System.Collections.Generic.IList<T> ItemsSource
        {
            get => (System.Collections.Generic.IList<T>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Its property binds two-way by default, so a selection changed inside the control is
        /// written back to the bound source.
        /// </summary>
        public CommonInspectionPhoto SelectedItem
        {
            get => (CommonInspectionPhoto)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

		/// <summary> ItemsSourceプロパティ </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(System.Collections.Generic.IList<T>), typeof(PhotosImageFlipperBase<T>), default(System.Collections.Generic.IList<T>));

		/// <summary> SelectedItemプロパティ </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(T), typeof(PhotosImageFlipperBase<T>), default(CommonInspectionPhoto), BindingMode.TwoWay);

        /// <summary>
        /// No default command; it stays null until bound, and nothing in this class executes it.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(PhotosImageFlipperBase<T>), default(System.Windows.Input.ICommand));
    }
}
