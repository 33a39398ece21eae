/*
 * Connects a view model to a picture editor through properties and two static callbacks. The model
 * sets ImagePath and ImageRotateDegrees and flips Trigger to request a save. A bindable property
 * raises a change only when its value differs, so the request is made by toggling, not by setting
 * true twice. The editor answers through OnPictureSaved, which forwards the bool to
 * SavePictureCallback, and through UpdateMarkerCount, which writes MarkerCount back over its
 * TwoWay binding. Both helpers do nothing for a null view.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Picture editor (markers drawn over a photo). Toggling Trigger asks the platform view to save;
    /// it answers through OnPictureSaved, which runs SavePictureCallback with the outcome.
    /// </summary>
    public class EditPictureView : View
    {
        public static readonly BindableProperty ImagePathProperty = BindableProperty.Create(nameof(ImagePath), typeof(string), typeof(EditPictureView), null);
        /// <summary>
        /// TwoWay with default 0, so counts written by UpdateMarkerCount reach the bound source.
        /// </summary>
        public static readonly BindableProperty MarkerCountProperty = BindableProperty.Create(nameof(MarkerCount), typeof(int), typeof(EditPictureView), 0, BindingMode.TwoWay);
        /// <summary>
        /// Degrees as a float, default 0f, meaning no rotation.
        /// </summary>
        public static readonly BindableProperty ImageRotateDegreesProperty = BindableProperty.Create(nameof(ImageRotateDegrees), typeof(float), typeof(EditPictureView), 0f);
        /// <summary>
        /// The value itself carries no meaning. A change from false to true or back is the request,
        /// and setting the current value again raises no change.
        /// </summary>
        public static readonly BindableProperty TriggerProperty = BindableProperty.Create(nameof(Trigger), typeof(bool), typeof(EditPictureView), false);
        public static readonly BindableProperty SavePictureCallbackProperty = BindableProperty.Create(nameof(SavePictureCallback), typeof(ICommand), typeof(EditPictureView), null);
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(EditPictureView), null);

        public string ImagePath { get => (string)GetValue(ImagePathProperty); set => SetValue(ImagePathProperty, value); }
        public int MarkerCount { get => (int)GetValue(MarkerCountProperty); set => SetValue(MarkerCountProperty, value); }
        public float ImageRotateDegrees { get => (float)GetValue(ImageRotateDegreesProperty); set => SetValue(ImageRotateDegreesProperty, value); }
        public bool Trigger { get => (bool)GetValue(TriggerProperty); set => SetValue(TriggerProperty, value); }
        public ICommand SavePictureCallback { get => (ICommand)GetValue(SavePictureCallbackProperty); set => SetValue(SavePictureCallbackProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }

        /// <summary>Reports the save result (true = written) to the bound callback.</summary>
        public static void OnPictureSaved(EditPictureView view, bool saved)
        {
            // Null for a null view or an unset callback, in which case the outcome is dropped.
            var command = view?.SavePictureCallback;
            // CanExecute sees the same bool, so a callback may refuse one outcome; for example,
            // CanExecute(false) returning false silently drops failed saves.
            if (command != null && command.CanExecute(saved))
            {
                command.Execute(saved);
            }
        }

        /// <summary>Hands the number of markers drawn back to the view model.</summary>
        public static void UpdateMarkerCount(EditPictureView view, int count)
        {
            // Guards against a null view. The count is stored as given, with no check for negative
            // values.
            if (view != null)
            {
                view.MarkerCount = count;
            }
        }
    }
}
