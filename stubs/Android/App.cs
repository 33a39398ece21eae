// Stands in for Android.App of Mono.Android: Activity (run by a host through its lifecycle), Application, and dialogs printed and answered from Android.Host.Dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    public class Application : ContextWrapper
    {
        static Context context;
        // the app's data folder exists from the app's first start on (Android makes it at install)
        public Application() { context = this; _ = Android.Host.DeviceState.AppDataFolder; }
        /// <summary>
        /// The handle and the ownership are ignored here, since no Java object stands behind this
        /// Application.
        /// </summary>
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this() { }
        /// <summary>The application context: the running Application, else the first Activity created.</summary>
        public static Context Context { get => context; internal set => context = value; }
        internal static void Offer(Context c) { if (context == null) context = c; }
        public virtual void OnCreate() { }
    }

    /// <summary>
    /// MemoryClass is a fixed 256 here, whereas on a device Android reports a value that depends on
    /// the phone.
    /// </summary>
    public class ActivityManager : Java.Lang.Object
    {
        /// <summary>The per-app heap budget of the phone, in MB.</summary>
        public int MemoryClass => 256;
    }

    public class Activity : ContextThemeWrapper
    {
        FrameLayoutContent content;
        public Activity() { Application.Offer(this); _ = Android.Host.DeviceState.AppDataFolder; }

        /// <summary>
        /// Every activity gets a new MAIN Intent here, whatever started it; on Android this
        /// property is the Intent that launched the activity.
        /// </summary>
        public virtual Intent Intent { get; set; } = new Intent(Intent.ActionMain);
        public LayoutInflater LayoutInflater => LayoutInflater.FromContext(this);
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }

        /// <summary>The window's content frame (android.R.id.content).</summary>
        ViewGroup Content => content ?? (content = new FrameLayoutContent(this));
        sealed class FrameLayoutContent : Android.Widget.FrameLayout
        {
            public FrameLayoutContent(Context c) : base(c) { Id = Android.Resource.Id.Content; }
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public virtual View FindViewById(int id) => Content.FindViewById(id);


        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnBackPressed() { Finish(); }
        /// <summary>As Android: after the current message, the finishing Activity is paused, stopped and destroyed.</summary>
        public virtual void Finish()
        {
            if (!IsFinishing) Android.Host.MainThread.Post(PerformFinish);
            IsFinishing = true;
        }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        /// <summary>Permissions are granted, so the app is never asked to explain one.</summary>
        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;

        // The host's entry points into the lifecycle (Android calls the protected methods itself).
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformRestart() => OnRestart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
        public void PerformWindowFocusChanged(bool hasFocus) => OnWindowFocusChanged(hasFocus);
        /// <summary>The end, once: focus lost, OnPause, OnStop, OnDestroy.</summary>
        public void PerformFinish()
        {
            if (IsDestroyed) return;
            PerformWindowFocusChanged(false);
            PerformPause();
            PerformStop();
            PerformDestroy();
            Console.WriteLine($"[launcher] {GetType().FullName} destroyed");
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; }
        public virtual void SetCancelable(bool flag) { Cancelable = flag; }
        public virtual void SetCanceledOnTouchOutside(bool cancel) { CanceledOnTouchOutside = cancel; }
        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            // the user answers after the dialog is on screen, i.e. after the caller's code has run on
            Android.Host.UiThread.Post(Interact);
        }
        /// <summary>What the user does with the shown dialog; a plain dialog has nothing to press and stays up.</summary>
        protected virtual void Interact() { }
        public virtual void Cancel() { if (!IsShowing) return; CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public virtual void Dismiss() { if (!IsShowing) return; IsShowing = false; DismissEvent?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Shown dialogs print their title, items and buttons and are answered from Android.Host.Dialogs.</summary>
    public class AlertDialog : Dialog
    {
        string title; string[] items; EventHandler<DialogClickEventArgs> itemsHandler;
        readonly (string Text, EventHandler<DialogClickEventArgs> Handler)[] buttons = new (string, EventHandler<DialogClickEventArgs>)[2];
        View view;

        protected AlertDialog(Context context) : base(context) { }

        protected override void Interact()
        {
            if (!IsShowing) return;
            foreach (var edit in Views<Android.Widget.EditText>(view)) edit.Text = Android.Host.Dialogs.TakeText(edit.Text);
            foreach (var wheel in Views<Android.Widget.NumberPicker>(view)) wheel.Turn(Android.Host.Dialogs.TakeTurn());
            var list = items ?? new string[0];
            int n = list.Length;
            // The shown list holds the items first, then the positive and the negative button.
            // Both button slots are offered even when a button was never set and its text is null,
            // while Android shows only the buttons that were set.
            var shown = list.Concat(buttons.Select(b => b.Text)).ToArray();
            int chosen = Android.Host.Dialogs.Answer(title, null, shown);
            // A negative answer cancels even a dialog set not cancelable, whereas Android ignores
            // back presses and outside touches for such a dialog.
            if (chosen < 0) { Cancel(); return; }
            if (chosen < n) itemsHandler?.Invoke(this, new DialogClickEventArgs(chosen));
            else
            {
                int which = -1 - (chosen - n);
                buttons[chosen - n].Handler?.Invoke(this, new DialogClickEventArgs(which));
            }
            Dismiss();
        }

        static IEnumerable<T> Views<T>(View v) where T : View
        {
            if (v is T e) { yield return e; yield break; }
            if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) foreach (var x in Views<T>(g.GetChildAt(i))) yield return x;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title; string[] items; EventHandler<DialogClickEventArgs> itemsHandler;
            readonly (string, EventHandler<DialogClickEventArgs>)[] buttons = new (string, EventHandler<DialogClickEventArgs>)[2];
            View view;

            public Builder(Context context) { this.context = context; }
            public virtual Builder SetTitle(string title) { this.title = title; return this; }
            public virtual Builder SetView(View view) { this.view = view; return this; }
            public virtual Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; return this; }
            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[0] = (text, handler); return this; }
            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[1] = (text, handler); return this; }
            public virtual Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(textId), handler);

            public virtual AlertDialog Create()
            {
                var d = new AlertDialog(context) { title = title, items = items, itemsHandler = itemsHandler, view = view };
                Array.Copy(buttons, d.buttons, 2);
                return d;
            }
        }
    }
}
