using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using SoltaRen.Controls.Cell;
using SoltaRen.Database.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>The user steps several job tests share, each driven as a user does it; each waits for its visible outcome.</summary>
    public static class Steps
    {
        /// <summary>Launches the app (unless given), logs in online as a seed user and, on the first login of this phone,
        /// ticks and submits the terms; returns the app showing ReportListPage.</summary>
        public static App LoginAndAgree(App app = null, string gesId = "tanaka", string password = "Tanaka#2024")
        {
            app = app ?? App.Launch();
            app.WaitForPage<LoginPage>();
            app.Set("GesId", gesId).Set("Password", password).Tap("OnLoginClickedCommand");
            app.WaitFor(() => app.Page is TermsOfServicePage || app.Page is ReportListPage, "the terms page or the report list");
            if (app.Page is TermsOfServicePage) app.Set("IsChecked", true).Tap("OnSubmitClickedCommandAsync");
            app.WaitForPage<ReportListPage>();
            return app;
        }

        /// <summary>The user opens the side menu (the hamburger) and taps the entry with this text (an AppResources key).</summary>
        public static App Menu(App app, string textKey)
        {
            MainThread.Invoke(() => ((FlyoutPage)Application.Current.MainPage).IsPresented = true);
            return app.Settle().Tap(App.Text(textKey));
        }

        /// <summary>Settings: "show report types" switched on, then back on the report list (its "+" offers every report type).</summary>
        public static App ShowReportTypes(App app)
        {
            Menu(app, "Setting_Title").WaitForPage<SettingPage>();
            app.Set("AppManager.ApplicationSettings.IsVisiableReportType", true);
            Menu(app, "Menu_Label_report").WaitForPage<ReportListPage>();
            return app;
        }

        /// <summary>The red "+" on the report list, then the report type with this text (an AppResources key, e.g. "Choices_Core_Return")
        /// in the list its AddPicker effect shows.</summary>
        public static App ChooseReportType(App app, string choiceKey)
        {
            Assert.Contains(App.Text(choiceKey), app.Vm<ReportListPageViewModel>().RLMgr._reportType);
            return app.Answer(App.Text(choiceKey)).Click(page => App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.RoundImageButton>().Single()));
        }

        /// <summary>The sort bar of the report list, then the order at this position in the list its AddPicker effect shows.</summary>
        public static App Sort(App app, int index) =>
            app.Answer(index).Click(page => App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.SortButton>().Single()));

        /// <summary>"+" → this report type, the machine DFCA3 (this serial) searched by machine data and picked; returns the app
        /// showing the new report's page.</summary>
        public static App NewReportForMachine<TReportPage>(App app, string choiceKey, string serial = "502013") where TReportPage : Page
        {
            ChooseReportType(app, choiceKey).WaitForPage<SearchByMachineryInformationPage>();
            app.Set("ModelCode", "DFCA3").Set("Serial", serial).Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            app.WaitFor(() => app.Vm<SearchByMachineryInformationPageViewModel>().MachineList.Any(), "the machine found");
            TapRow(app, Assert.Single(app.Vm<SearchByMachineryInformationPageViewModel>().MachineList));
            app.WaitForPage<TReportPage>();
            return app;
        }

        /// <summary>A tap on the native row that shows this item in the page's list, once the list has drawn it.</summary>
        public static App TapRow(App app, object item) => app.ClickRow(page =>
        {
            var list = page.Descendants().OfType<ListView>().First(l => l.ItemsSource?.Cast<object>().Contains(item) == true);
            return ((Android.Widget.AdapterView)App.NativeOf(list), list.ItemsSource.Cast<object>().ToList().IndexOf(item));
        });

        /// <summary>The class picker's large list, then its middle list, each opened by a touch on its row and answered with this name.</summary>
        public static App PickClass(App app, string large, string middle)
        {
            Android.Views.View Row(Page page, int id) => App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.ClassPicker>().Single()).FindViewById(id);
            app.Answer(large).Click(page => Row(page, SoltaRen.Droid.Resource.Id.LargeParent));
            return app.Answer(middle).Click(page => Row(page, SoltaRen.Droid.Resource.Id.MiddleParent));
        }

        /// <summary>Picks the core by name in the list the report page's core picker opens; waits until the report has the core's code
        /// (the code the masters in cs.db give that name).</summary>
        public static App PickCore(App app, string name)
        {
            string code;
            using (var db = app.Db())
                code = app.ViewModel is DisassemblyReportCreatePageViewModel
                    ? db.Table<DBMasterRemanParts>().Where(x => x.CoreProductNm == name).First().CoreProductCd
                    : db.Table<DBMasterReInspectionItem>().Where(x => x.CoreName == name).First().CoreCode;
            string Chosen() => app.ViewModel switch
            {
                CoreReportCreatePageViewModel core => core.CoreMgr.CReport.CoreProductCd,
                ReceiveReportCreatePageViewModel receive => receive.RcvMgr.Report.CoreCode,
                DisassemblyReportCreatePageViewModel disassembly => disassembly.DisMgr.CReport.CoreProductCd,
                var vm => throw new ArgumentException("No core picker on the page of " + vm?.GetType().Name),
            };
            var coreTypes = new[] { SoltaRen.Controls.Picker.Type.CoreInspectionItem, SoltaRen.Controls.Picker.Type.InspectionItem, SoltaRen.Controls.Picker.Type.DisassemblyInspectionItem };
            app.Answer(name).Click(page => App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.Picker>().Single(p => coreTypes.Contains(p.PickerType)))
                                               .FindViewById(SoltaRen.Droid.Resource.Id.rl_wrapper));
            return app.WaitFor(() => Chosen() == code, $"the core {name} ({code}) chosen");
        }

        /// <summary>The text box of the page's suggestion entry that suggests for this key (its SuggestKey), as 002's renderer shows it.</summary>
        public static Func<Page, Android.Widget.AutoCompleteTextView> SuggestionField(int suggestKey) => page =>
            Tree(App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.TitledAutoCompleteEntry>().Single(e => e.SuggestKey == suggestKey)))
                .OfType<Android.Widget.AutoCompleteTextView>().Single();

        static IEnumerable<Android.Views.View> Tree(Android.Views.View v) => new[] { v }.Concat(
            v is Android.Views.ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Tree(g.GetChildAt(i))) : Enumerable.Empty<Android.Views.View>());

        /// <summary>A capture button: the camera hands over a new JPEG; returns the app on the capture page once the photo is saved
        /// (the capture pages refuse Back while saving).</summary>
        public static App TakePhoto<TCapturePage>(App app, string captureCommand, string name = "photo.jpg") where TCapturePage : Page
        {
            app.Camera(App.MakeJpeg(name, 64, 48)).Tap(captureCommand);
            app.WaitForPage<TCapturePage>();
            return app.WaitFor(() => !string.IsNullOrEmpty((string)app.Get("CurrentPath")) && (bool)app.Get("IsAnyControlEnabled"), "the photo taken");
        }

        /// <summary>A camera photo taken on the capture page, then Back to the page the capture button is on.</summary>
        public static App CameraPhoto<TCapturePage>(App app, string captureCommand, string name = "photo.jpg") where TCapturePage : Page
        {
            var from = app.Page.GetType();
            TakePhoto<TCapturePage>(app, captureCommand, name).Back();
            return app.WaitFor(() => app.Page.GetType() == from && app.Page.BindingContext != null, "back on " + from.Name);
        }
    }
}
