using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Host;
using Android.Views;
using SoltaRen.Controls;
using SoltaRen.Controls.Cell;
using SoltaRen.Database.Models;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using SoltaRen.Views;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>A core report's photo rotated, annotated, deleted and saved to the album; an acceptance report's photo deleted.</summary>
    [Collection("Jobs")]
    public class PhotoJobTests
    {
        [Fact]
        public void SaveToAlbum() => Job.Run(SaveToAlbumJob);

        [Fact]
        public void RotateSentPhoto() => Job.Run(RotateSentPhotoJob);

        [Fact]
        public void AnnotatePhoto() => Job.Run(AnnotatePhotoJob);

        [Fact]
        public void DeletePhoto() => Job.Run(DeletePhotoJob, DeleteAcceptancePhotoJob);

        /// <summary>Logs in, starts a core report for the machine DFCA3 502013 and takes "entire" photos with the camera.</summary>
        static App NewReport(int photos)
        {
            var app = Steps.NewReportForMachine<CoreReportCreatePage>(Steps.LoginAndAgree(), "Choices_Core_Return");
            for (var i = 1; i <= photos; i++) Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync", $"entire{i}.jpg");
            return app;
        }

        /// <summary>Taps the report's "entire" photo: CorePartsEditPage.</summary>
        static App OpenPhoto(App app) => OpenPhoto<CorePartsEditPage>(app, out _);

        /// <summary>Taps the photo the report's "entire" row shows (the screen, 750 wide, lays out and draws its view once):
        /// the parts edit page; <paramref name="tapped"/> is the photo the row showed (its first: nothing was flicked).</summary>
        static App OpenPhoto<TEditPage>(App app, out Parts tapped) where TEditPage : Xamarin.Forms.Page
        {
            tapped = MainThread.Invoke(() =>
            {
                var row = app.Page.Descendants().OfType<DisplayPartsView>().First();
                var view = (NativeDisplayPartsView)App.NativeOf(row);
                view.Layout(0, 0, 750, 600);
                view.Draw(new Canvas(Bitmap.CreateBitmap(750, 600, Bitmap.Config.Argb8888)));
                view.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 375, 100, 0));
                view.OnTouchEvent(MotionEvent.Obtain(0, 10, MotionEventActions.Up, 375, 100, 0));
                return row.ItemsSource.First(p => !p.IsDeleted);
            });
            app.WaitForPage<TEditPage>();
            return app;
        }

        /// <summary>Send (confirmed) with what the server needs besides the machine and the photos.</summary>
        static App Send(App app)
        {
            Steps.PickCore(app, "Cylinder");
            app.Set("CoreMgr.CReport.PartsNo", "9251874PU").Set("CoreMgr.CReport.OrderNo", "1N48367001329")
               .Set("CoreMgr.CReport.ReturnType", 0).Set("CoreMgr.CReport.RemanCenter", 0);
            app.Answer(App.Text("Common_Ok")).Tap("OnClickedCommandAsync", ViewModels.CoreReportCreatePageViewModel.ButtonId.Save);
            app.WaitForPage<ReportListPage>();
            return app;
        }

        /// <summary>The edit button: PictureEditPage. The screen (750x1334) lays out and draws the editor the platform made for it once.</summary>
        static NativeEditPictureView Edit(App app)
        {
            app.Tap("OnEditPictureClickedCommandAsync").WaitForPage<PictureEditPage>();
            return MainThread.Invoke(() =>
            {
                var view = (NativeEditPictureView)App.NativeOf(app.Page.Descendants().OfType<EditPictureView>().Single());
                view.Layout(0, 0, 750, 1334);
                view.Draw(new Canvas(Bitmap.CreateBitmap(750, 1334, Bitmap.Config.Argb8888)));
                return view;
            });
        }

        /// <summary>A finger put down, moved and lifted on the editor.</summary>
        static void Drag(App app, NativeEditPictureView view, float fromX, float fromY, float toX, float toY)
        {
            MainThread.Invoke(() =>
            {
                view.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, fromX, fromY, 0));
                view.OnTouchEvent(MotionEvent.Obtain(0, 10, MotionEventActions.Move, toX, toY, 0));
                view.OnTouchEvent(MotionEvent.Obtain(0, 20, MotionEventActions.Up, toX, toY, 0));
            });
            app.Settle();
        }

        static void SaveToAlbumJob()
        {
            var app = OpenPhoto(NewReport(1));
            var name = app.Vm<ViewModels.CorePartsEditPageViewModel>().CurrentParts.ImgNameMain;
            var album = System.IO.Path.Combine(App.DataFolder, "sdcard", "Pictures", "GarteLix", name + ".jpg");
            Assert.True(File.Exists(album), album);   // the camera kept its photo in the album
            Android.Database.ICursor Images() => MainThread.Invoke(() => app.Launcher.Activity.ContentResolver.Query(
                Android.Provider.MediaStore.Images.Media.ExternalContentUri, new[] { "_data" }, null, null, null));

            // harmless mistake: "copy photo", then No -> nothing saved
            app.Answer(App.Text("Common_No")).Tap(App.Text("Common_CopyPhoto"));
            Assert.Contains(App.Text("SoltaRen_DialogMsg_AskSavePhoto"), app.Dialogs.Last());
            Assert.False(Images().MoveToFirst());

            app.Answer(App.Text("Common_Yes")).Tap(App.Text("Common_CopyPhoto"));
            Assert.Contains(App.Text("Common_SavePhotoResult"), app.Dialogs.Last());
            Assert.Equal(File.ReadAllBytes(app.Vm<ViewModels.CorePartsEditPageViewModel>().CurrentParts.ImgPathMain), File.ReadAllBytes(album));
            var images = Images();
            Assert.True(images.MoveToFirst());
            Assert.Equal(album, images.GetString(0));
        }

        static void DeletePhotoJob()
        {
            var app = OpenPhoto<CorePartsEditPage>(NewReport(2), out var tapped);
            var mgr = app.Vm<ViewModels.CorePartsEditPageViewModel>().CoreMgr;
            var shown = app.Vm<ViewModels.CorePartsEditPageViewModel>().CurrentParts;
            Assert.Same(tapped, shown);   // the photo tapped is the one opened

            // the job: delete the photo shown, confirm (20481) -> done (20482); one "entire" photo is left
            app.Answer(App.Text("Common_Ok")).Tap(App.Text("Common_Delete"));
            Assert.Contains(App.Text("SoltaRenDialogMsg_DeletePartsInformation"), app.Dialogs[app.Dialogs.Count - 2]);
            Assert.Contains(App.Text("SoltaRenDialogMsg_DeletePartsInformation_Result"), app.Dialogs.Last());
            var left = Assert.Single(mgr.CPartsList);
            Assert.NotEqual(shown.ImgPathMain, left.ImgPathMain);

            // harmless mistake: deleting the last one is refused (20483), no confirmation asked
            var dialogs = app.Dialogs.Count;
            app.Tap(App.Text("Common_Delete"));
            Assert.Equal(dialogs + 1, app.Dialogs.Count);
            Assert.Contains(App.Text("SoltaRenDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete"), app.Dialogs.Last());
            Assert.Same(left, Assert.Single(mgr.CPartsList));

            // back on the report, its "entire" row shows the one photo left
            app.Back().WaitForPage<CoreReportCreatePage>();
            Assert.Equal(left.ImgPathMain, Assert.Single(app.Vm<ViewModels.CoreReportCreatePageViewModel>().CoreMgr.CPartsList).ImgPathMain);
        }

        /// <summary>On an acceptance report, the "entire" photo shown is deleted: the edit page then shows only the photo left.</summary>
        static void DeleteAcceptancePhotoJob()
        {
            var app = Steps.ShowReportTypes(Steps.LoginAndAgree());
            Steps.ChooseReportType(app, "Choices_Acceptance_Inspection_Manual_Input").WaitForPage<ReceiveReportCreatePage>();
            for (var i = 1; i <= 2; i++) Steps.CameraPhoto<ReceiveCapturePage>(app, "OnCaptureClickedCommndAsync", $"entire{i}.jpg");
            OpenPhoto<ReceivePartsEditPage>(app, out var tapped);
            app.Answer(App.Text("Common_Ok")).Tap(App.Text("Common_Delete"));
            Assert.Contains(App.Text("SoltaRenDialogMsg_DeletePartsInformation_Result"), app.Dialogs.Last());
            var vm = app.Vm<ViewModels.ReceivePartsEditPageViewModel>();
            var left = Assert.Single(vm.RcvMgr.CPartsList);
            Assert.NotEqual(tapped.ImgPathMain, left.ImgPathMain);
            Assert.Equal(new[] { left.ImgPathMain }, vm.CurrentPartsList.Where(p => !p.IsDeleted).Select(p => p.ImgPathMain));
            Assert.Same(left, vm.CurrentParts);
        }

        static void RotateSentPhotoJob()
        {
            var app = Send(NewReport(1));
            Assert.Single(app.Requests("Common_File_Registration"));
            string sent;
            using (var db = app.Db()) sent = db.Table<DBParts>().Single().FileId;
            Assert.False(string.IsNullOrEmpty(sent));

            // the sent report again, its photo turned left
            Steps.TapRow(app, ((ReportListManager)app.Get("RLMgr")).DisplayReportList.Single());
            app.WaitForPage<CoreReportCreatePage>();
            OpenPhoto(app).Tap("OnRotatePictureClickedCommand");
            // harmless mistake: four more turns (a full circle too many) leave it turned left once
            for (var i = 0; i < 4; i++) app.Tap("OnRotatePictureClickedCommand");
            Assert.Equal(270, app.Vm<ViewModels.CorePartsEditPageViewModel>().CurrentParts.RotateDegrees);
            app.Back().WaitForPage<CoreReportCreatePage>();

            // sent again: the turned photo is registered anew (cleared FileId), the report carries the new id
            Send(app);
            Assert.Equal(2, app.Requests("Common_File_Registration").Count(l => l.Contains("-> 200")));
            Assert.Equal(2, app.Requests("Reman_Report_Registration").Count(l => l.Contains("-> 200")));
            using (var db = app.Db())
            {
                var parts = db.Table<DBParts>().Single();
                Assert.Equal(8, parts.Orientation);
                Assert.NotEqual(sent, parts.FileId);
                Assert.False(string.IsNullOrEmpty(parts.FileId));
            }
        }

        static void AnnotatePhotoJob()
        {
            var app = OpenPhoto(NewReport(1));
            var path = app.Vm<ViewModels.CorePartsEditPageViewModel>().CurrentParts.ImgPathMain;
            var taken = File.GetLastWriteTimeUtc(path);

            // harmless mistake: a marker from the palette (first slot at 110,1224) dropped on the trash (646,1230) is not kept,
            // so Back leaves at once and the photo stays as it was
            var editor = Edit(app);
            Assert.Equal(path, app.Get("Path"));
            Drag(app, editor, 110, 1224, 646, 1230);
            Assert.Equal(0, app.Get("MarkerCount"));
            var dialogs = app.Dialogs.Count;
            app.Back().WaitForPage<CorePartsEditPage>();
            Assert.Equal(dialogs, app.Dialogs.Count);
            Assert.Equal(taken, File.GetLastWriteTimeUtc(path));

            // the job: a marker dragged onto the photo, Back -> "save the edited picture?" OK -> written over the photo file
            editor = Edit(app);
            Drag(app, editor, 110, 1224, 375, 600);
            Assert.Equal(1, app.Get("MarkerCount"));
            app.Answer(App.Text("Common_Ok")).Back();
            Assert.Contains(App.Text("SoltaRenDialogMsg_AskSaveEditedPicture"), app.Dialogs.Last());
            app.WaitForPage<CorePartsEditPage>();
            Assert.NotEqual(taken, File.GetLastWriteTimeUtc(path));
        }
    }
}
