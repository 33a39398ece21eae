/*
 * Declares the state of a photo flipper for one check group and its link back to the view model.
 * The model binds ItemsSource, the two codes and Command. CurrentItem is TwoWay, so the photo the
 * flipper settles on flows back to the bound source. Each button press produces a Result pairing a
 * Click value with a CommonInspectionPhoto, so one Command serves delete, rotate and edit.
 */
using System.Collections.Generic;
using System.Windows.Input;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Pop-up flipper over the photos of one check group (ClassificationCode = core code, ItemCode =
    /// check group code). Its buttons run Command with a Result naming the action and the photo.
    /// </summary>
    public class InspectionImageFlipper : View
    {
        /// <summary>Button pressed on the shown photo.</summary>
        public enum Click { Delete, Rotate, Edit }

        /// <summary>What the view model receives from Command.</summary>
        public class Result
        {
            /// <summary>
            /// Stores both values as given. Photo is not checked for null or for membership in
            /// ItemsSource.
            /// </summary>
            public Result(Click clicked, CommonInspectionPhoto photo)
            {
                Clicked = clicked;
                Photo = photo;
            }

            public Click Clicked { get; }
            public CommonInspectionPhoto Photo { get; }
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList<CommonInspectionPhoto>), typeof(InspectionImageFlipper), null);
        /// <summary>
        /// TwoWay with a null default, so the shown photo can be set by the view model and reported
        /// back by the flipper.
        /// </summary>
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(CommonInspectionPhoto), typeof(InspectionImageFlipper), null, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(InspectionImageFlipper), null);
        /// <summary>
        /// A plain string with a null default. Nothing here checks it against the photos in
        /// ItemsSource.
        /// </summary>
        public static readonly BindableProperty ClassificationCodeProperty = BindableProperty.Create(nameof(ClassificationCode), typeof(string), typeof(InspectionImageFlipper), null);
        public static readonly BindableProperty ItemCodeProperty = BindableProperty.Create(nameof(ItemCode), typeof(string), typeof(InspectionImageFlipper), null);
        /// <summary>
        /// A bool whose change is the signal. Setting the current value again raises no change, so
        /// it must be toggled.
        /// </summary>
        public static readonly BindableProperty NotifyDataSetChangedFlagProperty = BindableProperty.Create(nameof(NotifyDataSetChangedFlag), typeof(bool), typeof(InspectionImageFlipper), false);

        public IList<CommonInspectionPhoto> ItemsSource { get => (IList<CommonInspectionPhoto>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public CommonInspectionPhoto CurrentItem { get => (CommonInspectionPhoto)GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public string ClassificationCode { get => (string)GetValue(ClassificationCodeProperty); set => SetValue(ClassificationCodeProperty, value); }
        public string ItemCode { get => (string)GetValue(ItemCodeProperty); set => SetValue(ItemCodeProperty, value); }
        public bool NotifyDataSetChangedFlag { get => (bool)GetValue(NotifyDataSetChangedFlagProperty); set => SetValue(NotifyDataSetChangedFlagProperty, value); }
    }
}
