/*
 * Drives the running app through session flows the way a user would: login and terms agreement,
 * the terms reopened from the menu, offline login, logout and exit, deep-link prefill,
 * access-token reissue and the inspection timer across sleep. Each test hands one or more static
 * jobs to Job.Run. Where two are given, the second makes a new App.Launch and depends on what the
 * first left behind. Server traffic is checked through app.Requests and app.ServerLog, and shown
 * dialogs through app.Dialogs, reading its last entry after each action.
 */
using System;
using System.Linq;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    [Collection("Jobs")]
    public class SessionJobTests
    {
        [Fact]
        public void AcceptTerms() => Job.Run(AcceptTermsJob);

        static void AcceptTermsJob()
        {
            var app = App.Launch();
            app.Set("GesId", "tanaka").Set("Password", "Tanaka#2024").Tap("OnLoginClickedCommand");
            app.WaitForPage<TermsOfServicePage>();
            // A first login of this user lands on the terms page with the agreement checkbox
            // shown; reached from the menu instead, the box is hidden.
            Assert.True((bool)app.Get("IsShowCheckBox"));

            // harmless mistake: submit without ticking -> dialog 24577, nothing sent
            app.Tap("OnSubmitClickedCommandAsync");
            Assert.Contains(App.Text("SoltaRenDialogMsg_TermsOfService_CheckBoxUnChecked"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_Agreement_Registration"));
            Assert.IsType<TermsOfServicePage>(app.Page);

            app.Set("IsChecked", true).Tap("OnSubmitClickedCommandAsync");
            app.WaitForPage<ReportListPage>();
            var line = Assert.Single(app.Requests("Common_Agreement_Registration"));
            Assert.Contains("result=0 user=tanaka AppId=Reman AppVer=", line);
            // The version is the text after "AppVer=", whose 7 characters are skipped: for a line
            // ending "AppVer=12" the rest is "12", which must parse as an integer.
            Assert.True(int.TryParse(line.Substring(line.IndexOf("AppVer=") + 7).Trim(), out _), line);
            // The agreement is also kept in the app's Properties, with a non-empty version string
            // beside it.
            Assert.Equal(true, app.Properties["PropertiesDictionaryKeyTermsOfServiceAgreed"]);
            Assert.False(string.IsNullOrEmpty(app.Properties["PropertiesDictionaryKeyTermsOfServiceAppVersion"] as string));
        }

        [Fact]
        public void TermsFromMenu() => Job.Run(TermsFromMenuJob);

        static void TermsFromMenuJob()
        {
            var app = Steps.LoginAndAgree();
            Steps.Menu(app, "TermsOfServicePage_Title").WaitForPage<TermsOfServicePage>();
            Assert.False((bool)app.Get("IsShowCheckBox"));
            app.WaitFor(() => !string.IsNullOrWhiteSpace((app.Get("Term") as HtmlWebViewSource)?.Html), "the terms text");   // set off the main thread
            // Still one registration, the one LoginAndAgree sent; opening the terms from the menu
            // sends no new agreement.
            Assert.Single(app.Requests("Common_Agreement_Registration"));

            // harmless mistake: Back on this top page asks to exit; "Cancel" stays
            app.Answer(App.Text("Common_Cancel")).Back();
            Assert.Contains(App.Text("SoltaRenDialogMsg_ExitApplication"), app.Dialogs.Last());
            Assert.IsType<TermsOfServicePage>(app.Page);
            Assert.False(app.Launcher.Activity.IsFinishing);
        }

        /// <summary>Offline login: refused on a fresh phone; after terms agreed online, the next start logs in offline.</summary>
        [Fact]
        public void OfflineLogin() => Job.Run(OfflineRefusedThenAgree, OfflineAllowed);

        /// <summary>
        /// Runs first on a fresh phone: offline, the login is refused before any Reman_Login
        /// request, then an online login agrees to the terms so the next job finds them agreed.
        /// </summary>
        static void OfflineRefusedThenAgree()
        {
            var app = App.Launch();
            app.Online = false;
            app.Set("GesId", "tanaka").Set("Password", "Tanaka#2024").Tap("OnLoginClickedCommand");
            Assert.Contains(App.Text("CS_DialogMsg_ShouldConnectNetwork"), app.Dialogs.Last());
            Assert.IsType<LoginPage>(app.Page);
            Assert.Empty(app.Requests("Reman_Login"));
            app.Online = true;
            Steps.LoginAndAgree(app);
        }

        static void OfflineAllowed()
        {
            var app = App.Launch();
            // The log length before the offline login; the same length afterwards means the
            // offline path sent nothing.
            var sent = app.ServerLog.Length;
            app.Online = false;
            // The answer is queued before the tap so the offline-mode question the tap raises gets
            // OK.
            app.Set("GesId", "tanaka").Set("Password", "Tanaka#2024").Answer(App.Text("Common_Ok")).Tap("OnLoginClickedCommand");
            Assert.Contains(App.Text("SoltaRenDialogMsg_AskOfflineMode"), app.Dialogs.Last());
            app.WaitForPage<ReportListPage>();
            Assert.Equal(sent, app.ServerLog.Length);
        }

        [Fact]
        public void LogoutAndExit() => Job.Run(LogoutAndExitJob);

        static void LogoutAndExitJob()
        {
            var app = Steps.LoginAndAgree();
            // OK is queued before the menu tap so the logout confirmation is accepted.
            app.Answer(App.Text("Common_Ok"));
            Steps.Menu(app, "Menu_Label_logout").WaitForPage<LoginPage>();
            Assert.Contains(App.Text("SoltaRenDialogMsg_Logout"), app.Dialogs.Last());

            Steps.LoginAndAgree(app);
            // After logout and a new login, still one registration: the agreement is not asked
            // again.
            Assert.Single(app.Requests("Common_Agreement_Registration"));
            app.Answer(App.Text("Common_Ok")).Back();
            Assert.Contains(App.Text("SoltaRenDialogMsg_ExitApplication"), app.Dialogs.Last());
            // Unlike the Cancel in TermsFromMenuJob, OK on the exit question finishes the
            // activity.
            Assert.True(app.Launcher.Activity.IsFinishing);
        }

        [Fact]
        public void DeepLinkFillsLogin() => Job.Run(DeepLinkIgnored, DeepLinkFills);

        static void DeepLinkIgnored()
        {
            // harmless mistake: an empty WorkOrderNo -> the link is ignored
            var app = App.Launch("soltaren://remanufacturing.example/?WorkOrderNo=&UserId=tanaka&Password=Tanaka%232024");
            Assert.IsType<LoginPage>(app.Page);
            // Null and empty both count as an empty field here.
            Assert.Equal("", app.Get("GesId") ?? "");
            Assert.Equal("", app.Get("Password") ?? "");
        }

        static void DeepLinkFills()
        {
            // With a non-empty WorkOrderNo the link's UserId and Password fill the login fields;
            // the URL-encoded %23 arrives as '#'.
            var app = App.Launch("soltaren://remanufacturing.example/?WorkOrderNo=WO-1&UserId=tanaka&Password=Tanaka%232024");
            Assert.IsType<LoginPage>(app.Page);
            Assert.Equal("tanaka", app.Get("GesId"));
            Assert.Equal("Tanaka#2024", app.Get("Password"));
        }

        /// <summary>The device clock moves on: the last token refresh lies this far back (RestManager keeps it in memory only).</summary>
        static void ClockForward(TimeSpan span) => Android.Host.MainThread.Invoke(() =>
        {
            // RestManager's non-public LastTokenRefreshTime is read and written by reflection on
            // the main thread; pulling it back by span makes the last refresh look that much
            // older, e.g. 25 h earlier than it was.
            var mgr = GarteLix.Network.RestManager.GetInstance();
            var p = mgr.GetType().GetProperty("LastTokenRefreshTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            p.SetValue(mgr, ((DateTime)p.GetValue(mgr)) - span);
        });

        [Fact]
        public void TokenReissue() => Job.Run(TokenReissueJob);

        static void TokenReissueJob()
        {
            var app = App.Launch();
            app.Set("GesId", "tanaka").Set("Password", "Tanaka#2024").Tap("OnLoginClickedCommand");
            app.WaitForPage<TermsOfServicePage>();
            // The box is ticked first so the submit passes the checkbox check and reaches the
            // token handling.
            app.Set("IsChecked", true);

            // over 24 h: "re-authentication required", nothing sent
            ClockForward(TimeSpan.FromHours(25));
            var sent = app.ServerLog.Length;
            app.Tap("OnSubmitClickedCommandAsync");
            Assert.Contains(App.Text("Common_InvalidRefreshToken"), app.Dialogs.Last());
            Assert.Equal(sent, app.ServerLog.Length);
            Assert.IsType<TermsOfServicePage>(app.Page);

            // back to the login, log in again; 2.5 h later the access token is reissued right before the request
            app.Back().WaitForPage<LoginPage>();
            // No ID or password is set again; the tap logs in with what the fields hold after
            // Back.
            app.Tap("OnLoginClickedCommand").WaitForPage<TermsOfServicePage>();
            app.Set("IsChecked", true);
            ClockForward(TimeSpan.FromHours(2.5));
            sent = app.ServerLog.Length;
            app.Tap("OnSubmitClickedCommandAsync").WaitForPage<ReportListPage>();
            // Only the entries logged after this tap: the reissue must come first and the
            // registration second.
            var after = app.ServerLog.Skip(sent).ToArray();
            Assert.Contains("/Common_AccessToken_Reissue -> 200", after[0]);
            Assert.Contains("/Common_Agreement_Registration -> 200", after[1]);
        }
        [Fact]
        public void SleepPausesInspectionTimer() => Job.Run(SleepPausesInspectionTimerJob);

        static long Elapsed(App app) => Android.Host.MainThread.Invoke(() => SoltaRen.Utils.InspectionManager.Instance.ElapsedMilliseconds);

        static void SleepPausesInspectionTimerJob()
        {
            var app = Steps.LoginAndAgree();
            // harmless mistake: sleep/resume with no inspection open starts no timer
            app.Pause().Resume();
            // 300 ms in which a started timer would count above zero; the assert then shows none
            // started.
            System.Threading.Thread.Sleep(300);
            Assert.Equal(0, Elapsed(app));

            // an acceptance inspection report is opened: its timer runs
            Steps.ChooseReportType(Steps.ShowReportTypes(app), "Choices_Acceptance_Inspection").WaitForPage<ReceiveReportCreatePage>();
            app.WaitFor(() => SoltaRen.Utils.InspectionManager.Instance.ElapsedMilliseconds > 0, "the inspection timer to run");

            // 1.5 s in the background count nothing: what it counts is no more than the time the app was awake meanwhile
            // (going to sleep and waking, measured here); after the resume it runs on
            var awake = System.Diagnostics.Stopwatch.StartNew();
            app.Pause();
            var paused = Elapsed(app);
            awake.Stop();
            System.Threading.Thread.Sleep(1500);
            awake.Start();
            app.Resume();
            var resumed = Elapsed(app);
            awake.Stop();
            // The allowed gain is the measured awake time plus 100 ms of slack: if pause and
            // resume took 40 ms, up to 140 ms may pass, while counting the 1500 ms asleep would
            // not fit.
            Assert.InRange(resumed - paused, 0, awake.ElapsedMilliseconds + 100);
            // Then the timer must keep going, at least 300 ms past its value at the resume.
            app.WaitFor(() => SoltaRen.Utils.InspectionManager.Instance.ElapsedMilliseconds > resumed + 300, "the timer to run on");
        }
    }
}
