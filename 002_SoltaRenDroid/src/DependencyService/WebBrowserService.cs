/*
 * Opens the URI's absolute form in whichever app handles a view intent, launched through the
 * Xamarin.Forms static context.
 */
using System;
using Android.Content;
using Xamarin.Forms;
using SoltaRen.Interfaces;

namespace SoltaRen.Droid.DependencyService
{
    public class WebBrowserService : IWebBrowserService
    {
        public void Open(Uri uri)
        {
            Forms.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.AbsoluteUri)));
        }
    }
}
