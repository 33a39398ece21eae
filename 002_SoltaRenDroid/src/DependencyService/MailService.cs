/*
 * Starts an Android send intent with title as the subject and body as the text, typed text/html
 * and with no recipient set, so the receiving app supplies the address. err is set to empty first
 * and receives the message of any exception.
 */
using Android.Content;
using SoltaRen.Droid.DependencyService;
using SoltaRen.Interfaces;
using System;

namespace SoltaRen.Droid.DependencyService
{
    public class MailService : IMailService
    {
        public void SendReportAddress(string title, string body, ref string err)
        {
            try
            {
                err = string.Empty;

                var email = new Intent();

                email.SetAction(Intent.ActionSend);
                email.AddFlags(ActivityFlags.NewTask);
                email.SetType("text/html");

                email.PutExtra(Intent.ExtraSubject, title);
                email.PutExtra(Intent.ExtraText, body);

                Xamarin.Forms.Forms.Context.StartActivity(email);
            }
            catch(Exception ex)
            {
                err = ex.Message;
            }
        }
    }
}
