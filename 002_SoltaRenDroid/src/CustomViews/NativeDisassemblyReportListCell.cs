using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using GarteLix.Common;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Util = GarteLix.Common.Util;

namespace SoltaRen.Droid.CustomViews
{
    /// <summary>
    /// Represents a custom Android view for a item of the disassembly inspection report list.
    /// </summary>
    public class NativeDisassemblyReportListCell : View
    {
        /// <summary>
        /// Specifies the color used for a string of a model that is not uploaded.
        /// </summary>
        private static readonly Color NoUploadedTextColor = Color.Rgb(30, 157, 233);

        /// <summary>
        /// Specifies the base width for this custom view.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750F;

        /// <summary>
        /// Specifies the x coordination of the left sides of some string and image in the this custom view.
        /// </summary>
        private const float TextLeft = 0.300F;

        /// <summary>
        /// Specifies the y coordination of the center vertical of a model string in this custom view.
        /// </summary>
        private const float ModelCenterVertical = 0.048F;

        /// <summary>
        /// Specifies the size of a model string in this custom view.
        /// </summary>
        private const float ModelSize = 0.050666668F;

        /// <summary>
        /// Specifies the y coordination of the center vertical of a string of a customer name in this custom view.
        /// </summary>
        private const float CustomerNameCenterVertical = 0.10666667F;

        /// <summary>
        /// Specifies the size of a string of a customer name in this custom view.
        /// </summary>
        private const float CustomerNameSize = 0.042666666F;

        /// <summary>
        /// Specifies the y coordination of the center vertical of parts information string in this custom view.
        /// </summary>
        private const float PartsInfoCenterVertical = 0.15466666F;

        /// <summary>
        /// Specifies the size of parts information string in this custom view.
        /// </summary>
        private const float PartsInfoSize = 0.042666666F;

        /// <summary>
        /// Specifies the y coordination of the center vertical of bottom stuffs in this custom view.
        /// </summary>
        private const float StatusCenterVertical = 0.216F;

        /// <summary>
        /// Specifies the x coordination of the left side of report No string in this custom view.
        /// </summary>
        private const float ReportNoTextLeft = 0.34666666F;

        /// <summary>
        /// Specifies the x coordination of the left side of report No icon in this custom view.
        /// </summary>
        private const float ReportNoIconLeft = 0.3F;

        /// <summary>
        /// Specifies the x coordination of the left side of last enter date string in this custom view.
        /// </summary>
        private const float DateTextLeft = 0.6306667F;

        /// <summary>
        /// Specifies the x coordination of the left side of date/time icon in this custom view.
        /// </summary>
        private const float DateIconLeft = 0.58F;

        /// <summary>
        /// Specifies the size of bottom string in this custom view.
        /// </summary>
        private const float StatusTextSize = 0.037333332F;

        /// <summary>
        /// Specifies the x coordination of the right side of upload icon in this custom view.
        /// </summary>
        private const float UploadIconRight = 0.9866667F;

        /// <summary>
        /// Specifies the size of status icon in this custom view.
        /// </summary>
        private const float StatusIconSize = 0.04F;

        /// <summary>
        /// Specifies the size of upload icon in this custom view.
        /// </summary>
        private const float UploadIconSize = 0.050666668F;

        /// <summary>
        /// Specifies the left side of some string and image in the this custom view.
        /// </summary>
        private static int _textLeft;

        /// <summary>
        /// Specifies the center vertical of a model string in this custom view.
        /// </summary>
        private static int _modelCenterVertical;

        /// <summary>
        /// Specifies the size of a model string in this custom view.
        /// </summary>
        private static int _modelSize;

        /// <summary>
        /// Specifies the center vertical of a string of a customer name in this custom view.
        /// </summary>
        private static int _customerNameCenterVertical;

        /// <summary>
        /// Specifies the size of a string of a customer name in this custom view.
        /// </summary>
        private static int _customerNameSize;

        /// <summary>
        /// Specifies the center vertical of a string of a parts No in this custom view.
        /// </summary>
        private static int _partsInfoCenterVertical;

        /// <summary>
        /// Specifies the size of a string of a parts No in this custom view.
        /// </summary>
        private static int _partsInfoSize;

        /// <summary>
        /// Specifies the size of a icon of a status in this custom view.
        /// </summary>
        private static int _statusIconSize;

        /// <summary>
        /// Specifies the size of a string of a status in this custom view.
        /// </summary>
        private static int _statusTextSize;

        /// <summary>
        /// Specifies the center vertical of bottom stuffs in this custom view.
        /// </summary>
        private static int _statusCenterVertical;

        /// <summary>
        /// Specifies the left side of date/time icon in this custom view.
        /// </summary>
        private static int _dateIconLeft;

        /// <summary>
        /// Specifies the left side of the date string in this custom view.
        /// </summary>
        private static int _dateTextLeft;

        /// <summary>
        /// Specifies the left side of report No icon in this custom view.
        /// </summary>
        private static int _reportNoIconLeft;

        /// <summary>
        /// Specifies the left side of the report No string in this custom view.
        /// </summary>
        private static int _reportNoTextLeft;

        /// <summary>
        /// Specifies the right side of upload icon in this custom view.
        /// </summary>
        private static int _uploadIconRight;

        /// <summary>
        /// Specifies the size of the upload icon in this custom view.
        /// </summary>
        private static int _uploadIconSize;

        /// <summary>
        /// Specifies the width of the parent canvas.
        /// </summary>
        private static int _canvasWidth;

        /// <summary>
        /// Specifies the height of the parent canvas.
        /// </summary>
        private static int _canvasHeight;        

        /// <summary>
        /// Specifies an array of the bitmap which represents the upload icon.
        /// </summary>
        private static readonly Bitmap[] UploadIcon = new Bitmap[3];

        /// <summary>
        /// Specifies the bitmap which represents the icon for the report No.
        /// </summary>
        private static Bitmap _reportNoIcon;

        /// <summary>
        /// Specifies the bitmap which represents the icon for the date.
        /// </summary>
        private static Bitmap _dateIcon;

        /// <summary>
        /// Specifies the object which was specified this custom view.
        /// </summary>
        private DisassemblyInspectionReport _item;

        /// <summary>
        /// Specifies the flag if this view is disposing.
        /// </summary>
        private bool _disposing;


        /// <summary>
        /// Coustructor.
        /// </summary>
        /// <param name="context">The cotext.</param>
        public NativeDisassemblyReportListCell(Context context) : base(context)
        {
            Initialize();
        }


        /// <summary>
        /// Coustructor.
        /// </summary>
        /// <param name="context">The cotext.</param>
        /// <param name="attrs">The attrbutes.</param>
        public NativeDisassemblyReportListCell(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }


        /// <summary>
        /// Initializes this object.
        /// </summary>
        private void Initialize()
        {
            // The shared bitmaps are decoded from application resources, so they are not tied to
            // the context this view was created with.
            var packageName = MainApplication.GetApplicationContext().PackageName;
            var resources = MainApplication.GetApplicationContext().Resources;

            // Each bitmap is decoded once per process and then reused by every cell. Later
            // constructions only repeat the null checks.
            if (_reportNoIcon == null)
            {
                // Drawables are looked up by name at run time, so a renamed resource is not caught
                // at build time.
                int reportNoIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_file_lightgrey", "drawable", packageName);
                _reportNoIcon = BitmapFactory.DecodeResource(resources, reportNoIconId);
            }

            if (_dateIcon == null)
            {
                int dateIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_time_lightgrey", "drawable", packageName);
                _dateIcon = BitmapFactory.DecodeResource(resources, dateIconId);
            }

            if (UploadIcon[0] == null)
            {
                int uploadedIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_done_lightgrey", "drawable", packageName);
                UploadIcon[0] = BitmapFactory.DecodeResource(resources, uploadedIconId);
            }

            if (UploadIcon[1] == null)
            {
                int temporaryIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_upload_blue", "drawable", packageName);
                UploadIcon[1] = BitmapFactory.DecodeResource(resources, temporaryIconId);
            }

            if (UploadIcon[2] == null)
            {
                int localIconIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_off_blue", "drawable", packageName);
                UploadIcon[2] = BitmapFactory.DecodeResource(resources, localIconIconId);
            }
        }


        /// <summary>
        /// Sets the object which was specified this custom view.
        /// </summary>
        /// <param name="item">The object which was specified this custom view.</param>
        public void SetItem(DisassemblyInspectionReport item)
        {
            // This accepts null. OnDraw then paints nothing until an item is set.
            _item = item;
            Invalidate();
        }


        /// <summary>
        /// Draws the custom view.
        /// </summary>
        /// <param name="canvas">The canvas which contains information of a canvas.</param>
        protected override void OnDraw(Canvas canvas)
        {
            int width = Width;
            int height = Height;

            // The layout cache is static, so every cell shares it. It is rebuilt only when this
            // cell's size differs from the last size measured. Cells of different sizes would
            // rebuild it on each other's draws.
            if (width != _canvasWidth || height != _canvasHeight)
            {
                // Every position and size is a fraction of the width, vertical ones included, so
                // the row scales as a whole from a 750-unit design. For example, 0.048 * 750 = 36
                // units from the top; at width 1080, 0.048 * 1080 = 51.84, truncated to 51 px.
                _textLeft = (int)(TextLeft * width);

                _modelCenterVertical = (int)(ModelCenterVertical * width);
                _modelSize = (int)(ModelSize * width);

                _customerNameCenterVertical = (int)(CustomerNameCenterVertical * width);
                _customerNameSize = (int)(CustomerNameSize * width);

                _partsInfoCenterVertical = (int)(PartsInfoCenterVertical * width);
                _partsInfoSize = (int)(PartsInfoSize * width);

                _statusIconSize = (int)(StatusIconSize * width);
                _statusTextSize = (int)(StatusTextSize * width);
                _statusCenterVertical = (int)(StatusCenterVertical * width);      

                _reportNoTextLeft = (int)(ReportNoTextLeft * width);
                _reportNoIconLeft = (int)(ReportNoIconLeft * width);

                _dateTextLeft = (int)(DateTextLeft * width);
                _dateIconLeft = (int)(DateIconLeft * width);

                _uploadIconRight = (int)(UploadIconRight * width);
                _uploadIconSize = (int)(UploadIconSize * width);

                // The size is stored last so that a partial update is never taken for a complete
                // one.
                _canvasWidth = width;
                _canvasHeight = height;
            }

            // The layout is refreshed before this check, so it stays current even while no item is
            // set. With no item, nothing is painted at all.
            if (_item == null)
            {
                return;
            }

            canvas.DrawColor(Color.White);

            var thumbnailPath = _item.MainPartsThumbnailPath;
            if (!string.IsNullOrEmpty(thumbnailPath))
            {
                var image = ImageCache.GetInstance().GetImage(thumbnailPath);
                // A cache miss starts an asynchronous load and skips the thumbnail for this pass.
                // LoadImage invalidates when it finishes, so the next OnDraw finds the image in
                // the cache.
                if (image == null)
                {
                    LoadImage(thumbnailPath);
                }
                else
                {
                    int imageBackColor = 0;
                    // The thumbnail is a square at the left edge, with its side equal to the row
                    // height.
                    Drawer.DrawImage(canvas, image, 273, 0, 0, _canvasHeight, _canvasHeight, imageBackColor);
                }
            }

            // A null ModelName or SerialNumber interpolates as an empty segment, so the " #"
            // separator is always present.
            var modelString = $"{_item.ModelName} #{_item.SerialNumber}";
            if (!string.IsNullOrEmpty(modelString))
            {
                var modelTextColor = GetModelTextColor(_item);
                Drawer.DrawText(canvas, modelString, 16, _textLeft, _modelCenterVertical, _modelSize, modelTextColor);
            }

            var customerName = _item.CustomerName;
            if (!string.IsNullOrEmpty(customerName))
            {
                Drawer.DrawText(canvas, customerName, 16, _textLeft, _customerNameCenterVertical, _customerNameSize, Color.Gray);
            }

            // "order /factory" is shown when both numbers exist. A lone order number appears as
            // is, and a lone factory number keeps its leading slash. When neither exists, the line
            // stays empty.
            if (!string.IsNullOrEmpty(_item.OrderNo) && !string.IsNullOrEmpty(_item.FactoryManageNo))
            {
                var partsInfoString = $"{_item.OrderNo} /{_item.FactoryManageNo}";
                Drawer.DrawText(canvas, partsInfoString, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }
            else if (!string.IsNullOrEmpty(_item.OrderNo))
            {
                var partsInfoString = _item.OrderNo;
                Drawer.DrawText(canvas, partsInfoString, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }
            else if (!string.IsNullOrEmpty(_item.FactoryManageNo))
            {
                var partsInfoString = $"/{_item.FactoryManageNo}";
                Drawer.DrawText(canvas, partsInfoString, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }
            // Draws the report No icon.
            Drawer.DrawImage(canvas, _reportNoIcon, 784, _reportNoIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);

            var reportNoString = _item.ReportId;
            if (!string.IsNullOrEmpty(reportNoString))
            {
                Drawer.DrawText(canvas, reportNoString, 16, _reportNoTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            // Draws the date icon.
            Drawer.DrawImage(canvas, _dateIcon, 784, _dateIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);

            if (_item.InspectionDate != default(DateTime))
            {
                // The date is shown only when InspectionDate is set. The format comes from the
                // translation table and is applied with the invariant culture, so digits and month
                // names do not follow the device locale.
                var dateString = _item.InspectionDate.ToString(Util.GetTranslateString("Common_Regex_DateFormatForList"), CultureInfo.InvariantCulture);
                Drawer.DrawText(canvas, dateString, 16, _dateTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            // Draws the upload icon.
            var icon = GetStatusIcon(_item);
            // Unlike the other images, this icon is placed by its right edge.
            Drawer.DrawImage(canvas, icon, 800, _uploadIconRight, _statusCenterVertical, _uploadIconSize, _uploadIconSize);
        }


        /// <summary>
        /// Gets the bitmap image of the icon of the status about upload.
        /// </summary>
        /// <param name="report">The object which was specified this custom view.</param>
        /// <returns>The bitmap image of the icon of the status about upload.</returns>
        private static Bitmap GetStatusIcon(DisassemblyInspectionReport report)
        {
            var reportNoString = report.ReportId;

            // The checks run in order. An empty id, then the temporary flag, both mean the report
            // still needs upload before the id is ever parsed. UploadIcon[0] is uploaded, [1] is
            // needs upload and [2] is local only.
            if (string.IsNullOrEmpty(reportNoString))
            {
                // Needs upload
                return UploadIcon[1];
            }

            if (report.IsTemporary)
            {
                // Needs upload
                return UploadIcon[1];
            }

            // A non-empty ReportId that is not temporary must be an integer string. int.Parse
            // throws on anything else, or on values outside the int range, and that would happen
            // inside OnDraw. Zero or above counts as uploaded, and a negative id means the report
            // exists only locally.
            if (int.Parse(reportNoString) >= 0)
            {
                // Uploaded
                return UploadIcon[0];
            }
            else
            {
                // In local
                return UploadIcon[2];
            }
        }


        /// <summary>
        /// Gets a color integer for the model string at this view.
        /// </summary>
        /// <param name="report">The object which was specified this custom view.</param>
        /// <returns>The color integer for the model string at this view.</returns>
        private static Color GetModelTextColor(DisassemblyInspectionReport report)
        {
            var reportNoString = report.ReportId;

            // This mirrors the rules in GetStatusIcon, so both must change together. Only an
            // uploaded report gets black text.
            if (string.IsNullOrEmpty(reportNoString))
            {
                // Needs upload
                return NoUploadedTextColor;
            }

            if (report.IsTemporary)
            {
                // Needs upload
                return NoUploadedTextColor;
            }

            // The same parse precondition applies here. A non-numeric id throws during drawing.
            if (int.Parse(reportNoString) >= 0)
            {
                // Uploaded
                return Color.Black;
            }
            else
            {
                // In local
                return NoUploadedTextColor;
            }
        }


        /// <summary>
        /// Loads an image as a bitmap from the path.
        /// </summary>
        /// <param name="path">The image path.</param>
        private async void LoadImage(string path)
        {
            // This is async void, so a failure here cannot be observed by OnDraw, which started
            // it.
            await ImageCache.GetInstance().CreateBitmapFromFile(path, false, 640);

            // This skips invalidating a view that has been disposed while the load was pending.
            if (_disposing == false)
            {
                Invalidate();
            }
        }


        /// <summary>
        /// Finalizes this object.
        /// </summary>
        /// <param name="disposing">If this object is disposing, when true.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The flag is set only for an explicit dispose. The finalizer path passes false and
            // leaves the flag false.
            _disposing = disposing;
        }
    }
}
