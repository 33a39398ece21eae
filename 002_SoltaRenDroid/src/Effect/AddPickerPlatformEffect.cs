/*
 * A platform effect that makes a Forms element open an Android list dialog when its native view is
 * tapped. Items, title and command come from AddPicker attached properties on the element.
 * Choosing an item writes its index through SetSelectedIndex and then executes the command with
 * that index. Each tap builds a new dialog from the current items, and the command is read again
 * whenever its property changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.App;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Graphics;
using SoltaRen.Droid.Effect;
using Java.Lang;
using System.Collections;

[assembly: ResolutionGroupName("SoltaRen")]
[assembly: ExportEffect(typeof(AddPickerPlatformEffect), nameof(SoltaRen.Effect.AddPicker))]
namespace SoltaRen.Droid.Effect
{
    public class AddPickerPlatformEffect : PlatformEffect
    {
        Android.Views.View _view;
        Dialog _dialog;
        System.Windows.Input.ICommand _command;
        protected override void OnAttached()
        {
            // Elements with no native Control, such as layouts, take clicks on their Container
            // view.
            _view = this.Control ?? Container;  // Getting the view
            _view.Click += OnClicked;

            UpdateCommand();
        }

        protected override void OnDetached()
        {
            // The click handler is removed only while the renderer still has an Element; the view
            // reference is cleared either way.
            if ((Container as Xamarin.Forms.Platform.Android.IVisualElementRenderer)?.Element != null)
            {
                _view.Click -= OnClicked;
            }

            _view = null;
            _dialog?.Dispose();
            _dialog = null;

            _command = null;
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(e);
            if (e.PropertyName == SoltaRen.Effect.AddPicker.CommandProperty.PropertyName)
            {
                UpdateCommand();
            }
        }

        private void OnClicked(object sender, System.EventArgs e)
        {
            // Any earlier dialog is disposed, so each tap shows the items as they are now.
            _dialog?.Dispose();
            CreateDialog();

            _dialog.CancelEvent += OnCancelButtonClicked;
            _dialog.Show();
        }

        private void CreateDialog()
        {
            using( AlertDialog.Builder builder = new AlertDialog.Builder(Container.Context))
            {
                IList items = SoltaRen.Effect.AddPicker.GetItemsSource(Element);

                // A null ItemsSource gives an empty list, leaving only the title and Cancel; items
                // are shown through their ToString.
                string[] itemAsString = new string[items?.Count ?? 0];
                for (int i = 0; i < itemAsString.Length; i++)
                {
                    itemAsString[i] = items[i].ToString();
                }

                string title = SoltaRen.Effect.AddPicker.GetTitle(Element);
                builder.SetTitle(title);

                builder.SetItems(itemAsString, (o, args) =>
                {
                    int selectedIndex = args.Which;
                    // The index is stored before the command runs, so a command that reads the
                    // selected index sees the new value.
                    SoltaRen.Effect.AddPicker.SetSelectedIndex(Element, selectedIndex);
                    if (_dialog != null)
                    {
                        _dialog.CancelEvent -= OnCancelButtonClicked;
                        _dialog = null;
                    }

                    // The command receives the index boxed as an int and runs without a CanExecute
                    // check; a null command is skipped.
                    _command?.Execute(args.Which);
                });

                builder.SetNegativeButton(Android.Resource.String.Cancel, (o, args) =>
                {
                    if (_dialog != null)
                    {
                        _dialog.CancelEvent -= OnCancelButtonClicked;
                        _dialog = null;
                    }
                });

                _dialog = builder.Create();
            }

            // A touch outside the dialog cancels it, which raises CancelEvent and clears focus
            // from the tapped view through OnCancelButtonClicked.
            _dialog.SetCanceledOnTouchOutside(true);
        }

        private void OnCancelButtonClicked(object sender, System.EventArgs e)
        {
            _view.ClearFocus();
        }

        private void UpdateCommand()
        {
            _command = SoltaRen.Effect.AddPicker.GetCommand(Element);
        }
    }
}
