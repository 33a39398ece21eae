/*
 * Asks the user for a line of text through an Android alert dialog whose edit field starts with
 * defaultText, and returns a task that completes from the dialog's callbacks, not when Show
 * returns. The positive button gives Selected 1 with the field's text. The negative button, or a
 * cancel such as a tap outside the dialog, gives Selected 0 with no text. Dismissal disposes the
 * dialog and clears the captured reference.
 */
using SoltaRen.Droid.DependencyService;
using SoltaRen.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SoltaRen.Droid.DependencyService
{
    public class EntryAlertService : IEntryAlertService
    {
        public Task<EntryAlertResult> Show(string title, string positive, string negative, string defaultText)
        {
            var context = Forms.Context;
            var view = new Android.Widget.EditText(context);
            view.Text = defaultText;

            Android.App.AlertDialog dialog = null;
            var tcs = new TaskCompletionSource<EntryAlertResult>();

            var builder = new Android.App.AlertDialog.Builder(context);

            builder.SetTitle(title);
            builder.SetView(view);

            builder.SetPositiveButton(positive, (o, e) =>
            {
                tcs.SetResult(new EntryAlertResult() { Selected = 1, Text = view.Text });
            });

            builder.SetNegativeButton(negative, (o, e) =>
            {
                tcs.SetResult(new EntryAlertResult() { Selected = 0 });
            });

            dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(true);
            dialog.CancelEvent += (sender, e) =>
            {
                tcs.SetResult(new EntryAlertResult() { Selected = 0 });
            };

            dialog.DismissEvent += (sender, e) =>
            {
                dialog?.Dispose();
                dialog = null;
            };


            // The builder is not needed once Create has produced the dialog, so it is released
            // before the dialog is shown.
            builder.Dispose();

            dialog.Show();
            return tcs.Task;
        }
    }
}
