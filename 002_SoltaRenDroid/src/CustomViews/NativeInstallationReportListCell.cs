/*
 * Draws one row of an installation inspection report list straight onto a canvas: a thumbnail, the
 * model and serial, the customer name, parts info, report number, inspection date and an
 * upload-status icon. Bitmaps are decoded once into static fields that every cell shares. Layout
 * fractions become pixel values in OnDraw and are cached in static fields until the view size
 * changes. Callers pass a report through SetItem, which triggers a redraw. The status icon and the
 * model text color follow the same rules on ReportId and IsTemporary.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using SoltaRen.Models;
using SoltaRen.Droid.Utils;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeInstallationReportListCell : View
    {
        const float BaseWidthOfDesignComp = 750f;
        /// <summary>
        /// Layout constants are fractions of the view width, applied in OnDraw; for example
        /// TextLeft 0.3 on a 1080-pixel-wide row puts text at x = 324.
        /// </summary>
        const float TextLeft = 0.3f;

        const float ModelCenterVertical = 0.048f;
        const float ModelSize = 0.050666668f;

        /// <summary>
        /// Vertical centers and text sizes are also multiplied by the width, not the height, so
        /// every position scales with the row's width alone.
        /// </summary>
        const float CustomerNameCenterVertical = 0.10666667f;
        const float CustomerNameSize = 0.042666666f;

        const float InstallPartsInfoCenterVertical = 0.15466666f;
        const float InstallPartsInfoSize = 0.042666666f;

        const float StatusCenterVertical = 0.216f;

        const float ReportNoTextLeft = 0.34666666f;
        const float ReportNoIconLeft = 0.3f;
        const float DateTextLeft = 0.6306667f;
        const float DateIconLeft = 0.58f;

        const float StatusTextSize = 0.037333332f;

        const float UploadIconRight = 0.9866667f;

        const float StatusIconSize = 0.04f;
        const float UploadIconSize = 0.050666668f;


        /// <summary>
        /// Used for the model text whenever GetModelTextColor does not choose black.
        /// </summary>
        static readonly Color NoUploadedTextColor = Color.Rgb(30, 157, 233);

        /// <summary>
        /// Pixel values are static, so all cells share them; a cell whose size differs from the
        /// last one drawn recomputes them before drawing.
        /// </summary>
        static int _textLeft;

        static int _modelCenterVertical;
        static int _modelSize;

        static int _customerNameCenterVertical;
        static int _customerNameSize;

        static int _installPartsInfoCenterVertical;
        static int _installPartsInfoSize;

        static int _statusIconSize;
        static int _statusTextSize;
        static int _statusCenterVertical;
        static int _dateIconLeft;
        static int _dateTextLeft;
        static int _reportNoIconLeft;
        static int _reportNoTextLeft;

        static int _uploadIconRight;
        static int _uploadIconSize;

        /// <summary>
        /// Both start at 0, so the first OnDraw with a nonzero size fills the pixel cache.
        /// </summary>
        static int _canvasWidth;
        static int _canvasHeight;

        static Bitmap _reportNoIcon;
        static Bitmap _dateIcon;
        static Bitmap _dummyThumnail;

        /// <summary>
        /// Slot 0 is returned for a non-temporary, non-negative numeric ReportId, slot 1 for an
        /// empty or temporary one, and slot 2 for a negative one.
        /// </summary>
        static readonly Bitmap[] UploadIcon = new Bitmap[3];


        InstallationInspectionReport _item;
        /// <summary>
        /// Set by Dispose and read by LoadImage to skip invalidating a disposed view.
        /// </summary>
        bool _disposing;

        public NativeInstallationReportListCell(Context context) :
            base(context)
        {
            Initialize();
        }

        public NativeInstallationReportListCell(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize();
        }


        /// <summary>
        /// Each bitmap is looked up by resource name and decoded only while its static slot is
        /// null, so only the first cell created pays the decode cost.
        /// </summary>
        void Initialize()
        {
            var packageName = MainApplication.GetApplicationContext().PackageName;
            var _resource = MainApplication.GetApplicationContext().Resources;

            if (_dummyThumnail == null)
            {
                var resourceNameDummyThumnail = MainApplication.GetApplicationContext().Resources.GetIdentifier("dummy_thumnail", "drawable", packageName);
                _dummyThumnail = BitmapFactory.DecodeResource(_resource, resourceNameDummyThumnail);
            }

            if (_reportNoIcon == null)
            {
                var resourceNameReportNoIcon = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_file_lightgrey", "drawable", packageName);
                _reportNoIcon = BitmapFactory.DecodeResource(_resource, resourceNameReportNoIcon);
            }

            if (_dateIcon == null)
            {
                var resourceNameDateIcon = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_time_lightgrey", "drawable", packageName);
                _dateIcon = BitmapFactory.DecodeResource(_resource, resourceNameDateIcon);
            }

            if (UploadIcon[0] == null)
            {
                var resourceNameUploadedIcon = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_done_lightgrey", "drawable", packageName);
                UploadIcon[0] = BitmapFactory.DecodeResource(_resource, resourceNameUploadedIcon);
            }

            if (UploadIcon[1] == null)
            {
                var resourceNameUploadIcon = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_upload_blue", "drawable", packageName);
                UploadIcon[1] = BitmapFactory.DecodeResource(_resource, resourceNameUploadIcon);
            }

            if (UploadIcon[2] == null)
            {
                var resourceNameNotUploadedIcon = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_off_blue", "drawable", packageName);
                UploadIcon[2] = BitmapFactory.DecodeResource(_resource, resourceNameNotUploadedIcon);
            }
        }

        /// <summary>
        /// Stores the report and calls Invalidate so that OnDraw runs again with it.
        /// </summary>
        public void SetItem(InstallationInspectionReport item)
        {
            _item = item;

            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            var canvasWidth = Width;
            var canvasHeight = Height;

            // Example at width 1080: _modelSize = (int)(0.050666668 × 1080) = 54 and
            // _statusCenterVertical = (int)(0.216 × 1080) = 233; the casts truncate.
            if (canvasWidth != _canvasWidth || canvasHeight != _canvasHeight)
            {
                _textLeft = (int)(TextLeft * canvasWidth);

                _modelCenterVertical = (int)(ModelCenterVertical * canvasWidth);
                _modelSize = (int)(ModelSize * canvasWidth);

                _customerNameCenterVertical = (int)(CustomerNameCenterVertical * canvasWidth);
                _customerNameSize = (int)(CustomerNameSize * canvasWidth);

                _installPartsInfoCenterVertical = (int)(InstallPartsInfoCenterVertical * canvasWidth);
                _installPartsInfoSize = (int)(InstallPartsInfoSize * canvasWidth);

                _statusIconSize = (int)(StatusIconSize * canvasWidth);
                _statusTextSize = (int)(StatusTextSize * canvasWidth);
                _statusCenterVertical = (int)(StatusCenterVertical * canvasWidth);

                _reportNoTextLeft = (int)(ReportNoTextLeft * canvasWidth);
                _reportNoIconLeft = (int)(ReportNoIconLeft * canvasWidth);
                _dateTextLeft = (int)(DateTextLeft * canvasWidth);
                _dateIconLeft = (int)(DateIconLeft * canvasWidth);

                _uploadIconRight = (int)(UploadIconRight * canvasWidth);
                _uploadIconSize = (int)(UploadIconSize * canvasWidth);

                _canvasWidth = canvasWidth;
                _canvasHeight = canvasHeight;
            }

            // With no item, nothing is drawn, not even the white background.
            if (_item == null)
            {
                return;
            }

            canvas.DrawColor(Color.White);

            // The thumbnail is passed _canvasHeight for two of its dimension arguments.
            Drawer.DrawImage(canvas, _dummyThumnail, 273, 0, 0, _canvasHeight, _canvasHeight, 0);

            // The interpolated string always contains " #", so it is never empty and the model
            // line is drawn for every item.
            var modelMessage = $"{_item.ModelName} #{_item.SerialNumber}";
            if (!string.IsNullOrEmpty(modelMessage))
            {
                var modelTextColor = GetModelTextColor(_item);
                Drawer.DrawText(canvas, modelMessage, 16, _textLeft, _modelCenterVertical, _modelSize, modelTextColor);
            }

            var customerName = _item.CustomerName;
            if (!string.IsNullOrEmpty(customerName))
            {
                Drawer.DrawText(canvas, customerName, 16, _textLeft, _customerNameCenterVertical, _customerNameSize, Color.Gray);
            }

            // The parts line appears only when both values are present, joined by a slash, for
            // example "P100/S200".
            if (!string.IsNullOrEmpty(_item.InstallPartsNo) &&
                !string.IsNullOrEmpty(_item.InstallPartsSerialNumber))
            {
                var installPartsInfoMessage = $"{_item.InstallPartsNo}/{_item.InstallPartsSerialNumber}";
                Drawer.DrawText(canvas, installPartsInfoMessage, 16, _textLeft, _installPartsInfoCenterVertical, _installPartsInfoSize, Color.Gray);
            }

            // The report-number and date icons are drawn every time, while the text beside them
            // appears only when a value exists.
            Drawer.DrawImage(canvas, _reportNoIcon, 784, _reportNoIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);
            var reportNo = _item.ReportId;
            if (!string.IsNullOrEmpty(reportNo))
            {
                Drawer.DrawText(canvas, reportNo, 16, _reportNoTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            Drawer.DrawImage(canvas, _dateIcon, 784, _dateIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);
            // A default DateTime counts as no date. Otherwise the date is formatted with a
            // translated pattern under the invariant culture.
            if (_item.InspectionDate != default(DateTime))
            {
                var checkDate = _item.InspectionDate.ToString(GarteLix.Common.Util.GetTranslateString("Common_Regex_DateFormatForList"),
                    System.Globalization.CultureInfo.InvariantCulture);
                Drawer.DrawText(canvas, checkDate, 16, _dateTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }


            var uploadIcon = GetStatusIcon(_item);
            Drawer.DrawImage(canvas, uploadIcon, 800, _uploadIconRight, _statusCenterVertical, _uploadIconSize, _uploadIconSize);
        }

        /// <summary>
        /// Order matters: the empty and IsTemporary checks run before int.Parse, and int.Parse
        /// throws a FormatException out of OnDraw for a non-numeric id. For example, "12" gives
        /// slot 0 and "-3" gives slot 2.
        /// </summary>
        static Bitmap GetStatusIcon(InstallationInspectionReport report)
        {
            var reportNo = report.ReportId;
            if (string.IsNullOrEmpty(reportNo))
            {
                return UploadIcon[1];
            }

            if (report.IsTemporary)
            {
                return UploadIcon[1];
            }

            if (int.Parse(reportNo) >= 0)
            {
                return UploadIcon[0];
            }

            return UploadIcon[2];
        }

        /// <summary>
        /// Follows the same branches as GetStatusIcon: black only for a non-temporary, non-negative
        /// numeric id, and the highlight color otherwise.
        /// </summary>
        static Color GetModelTextColor(InstallationInspectionReport report)
        {
            var reportNo = report.ReportId;

            if (string.IsNullOrEmpty(reportNo))
            {
                return NoUploadedTextColor;
            }

            if (report.IsTemporary)
            {
                return NoUploadedTextColor;
            }

            if (int.Parse(reportNo) >= 0)
            {
                return Color.Black;
            }

            return NoUploadedTextColor;
        }


        /// <summary>
        /// Waits for the cache to finish the file, then redraws unless the view has been disposed;
        /// because the method is async void, any exception it raises cannot be observed by the
        /// caller.
        /// </summary>
        async void LoadImage(string path)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, false, 640);

            if (!_disposing)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The flag is recorded after base disposal, and LoadImage reads it when its await resumes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _disposing = disposing;
        }
    }
}
