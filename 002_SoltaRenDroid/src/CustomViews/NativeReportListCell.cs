/*
 * Draws one report row of a list straight onto a canvas instead of composing child views. SetItem
 * stores the report and requests a redraw. OnDraw then paints a white background, a square
 * thumbnail, the model, customer and order number, the report id, the inspection date and an
 * upload-status icon. Icon bitmaps and all pixel positions live in static fields shared by every
 * cell: the first constructor decodes the icons once, and positions are recomputed only when a
 * cell's size differs from the last one drawn. A thumbnail missing from the image cache is loaded
 * asynchronously, and the cell redraws itself when the load finishes unless it has been disposed.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Graphics;
using SoltaRen.Models;
using System.Globalization;
using GarteLix;
using SoltaRen.Models.Core;
using SoltaRen.Droid.Utils;


namespace SoltaRen.Droid.CustomViews
{
    public class NativeReportListCell : global::Android.Views.View
    {
        private static readonly Color NoUploadedTextColor = Color.Rgb(30, 157, 233);
        /// <summary>
        /// Filled by GetStatusIcon's rules: slot 0 is for a non-temporary report with an id of 0 or
        /// more, slot 1 for a missing id or a temporary report, and slot 2 for a negative id.
        /// </summary>
        private static readonly Bitmap[] UploadIcon = new Bitmap[3];
        
        /// <summary>
        /// The layout fractions below are relative to the cell width; a value written as n / 750 is
        /// n units on a 750-wide layout, so 32 / 750 of a 1080-pixel cell is about 46 pixels.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750f;
        private const float TextLeft = 0.3f;

        /// <summary>
        /// Vertical centers are also multiplied by width rather than height, so the row keeps its
        /// proportions only if its height scales with its width.
        /// </summary>
        private const float ModelCenterVertical = 0.048f;
        private const float ModelSize = 0.050666668f;

        private const float CustomerNameCenterVertical = 0.10666667f;
        private const float CustomerNameSize = 32f / BaseWidthOfDesignComp;

        private const float OrderNoCenterVertical = 0.15466666f;
        private const float OrderNoSize = 32f / BaseWidthOfDesignComp;

        private const float StatusCenterVertical = 0.216f;

        private const float ReportNoTextLeft = 0.34666666f;
        private const float ReportNoIconLeft = 0.3f;

        private const float DateTextLeft = 0.6306667f;
        private const float DateIconLeft = 0.58f;

        private const float StatusTextSize = 0.037333332f;
        private const float UploadIconRight = 0.9866667f;

        private const float StatusIconSize = 0.04f;
        private const float UploadIconSize = 0.050666668f;

        /// <summary>
        /// Pixel values derived from the fractions in OnDraw; because they are static, every cell
        /// reuses the values from the most recent draw at a new size.
        /// </summary>
        private static int _textLeft;

        private static int _modelCenterVertical;
        private static int _modelSize;

        private static int _customerNameCenterVertical;
        private static int _customerNameSize;

        private static int _orderNoCenterVertical;
        private static int _orderNoSize;

        private static int _statusIconSize;
        private static int _statusTextSize;
        private static int _statusCenterVertical;

        private static int _dateIconLeft;
        private static int _dateTextLeft;

        private static int _reportNoIconLeft;
        private static int _reportNoTextLeft;

        private static int _uploadIconRight;
        private static int _uploadIconSize;

        /// <summary>
        /// The size the cached pixel values were last computed for; both start at 0, so the first
        /// draw always computes them.
        /// </summary>
        private static int _canvasWidth;
        private static int _canvasHeight;

        private static Bitmap _reportNoIcon;
        private static Bitmap _dateIcon;

        private Report _item;

        /// <summary>
        /// Set by Dispose and read by LoadImage, so a load that finishes late does not invalidate a
        /// disposed view.
        /// </summary>
        private bool _disposing;

        public NativeReportListCell(Context context) : base(context)
        {
            Initialize();
        }

        public NativeReportListCell(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Each static icon is decoded only while its slot is still null, so later cells reuse the
        /// bitmaps decoded for the first one. Resources are looked up by name through the
        /// application context.
        /// </summary>
        private void Initialize()
        {
            var packageName = SoltaRen.Droid.MainApplication.GetApplicationContext().PackageName;
            global::Android.Content.Res.Resources res = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources;

            if (_reportNoIcon == null)
            {
                int reportNoIconId = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_file_lightgrey", "drawable", packageName);
                _reportNoIcon = BitmapFactory.DecodeResource(res, reportNoIconId);
            }

            if (_dateIcon == null)
            {
                int dateIconId = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_time_lightgrey", "drawable", packageName);
                _dateIcon = BitmapFactory.DecodeResource(res, dateIconId);
            }

            if (UploadIcon[0] == null)
            {
                int resId = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_done_lightgrey", "drawable", packageName);
                UploadIcon[0] = BitmapFactory.DecodeResource(res, resId);
            }

            if (UploadIcon[1] == null)
            {
                int resId = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_upload_blue", "drawable", packageName);
                UploadIcon[1] = BitmapFactory.DecodeResource(res, resId);
            }

            if (UploadIcon[2] == null)
            {
                int resId = SoltaRen.Droid.MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_off_blue", "drawable", packageName);
                UploadIcon[2] = BitmapFactory.DecodeResource(res, resId);
            }
        }

        /// <summary>
        /// Replaces the bound report and schedules OnDraw; with a null item the next draw paints
        /// nothing.
        /// </summary>
        public void SetItem(Report item)
        {
            _item = item;
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            var w = Width;
            var h = Height;

            // Recompute only when the size changes. For example, at width 1080 _textLeft is
            // (int)(0.3 × 1080) = 324 and _statusCenterVertical is (int)(0.216 × 1080) = 233, with
            // 233.28 truncated.
            if (w != _canvasWidth || h != _canvasHeight)
            {
                _textLeft = (int)(TextLeft * w);

                _modelCenterVertical = (int)(ModelCenterVertical * w);
                _modelSize = (int)(ModelSize * w);

                _customerNameCenterVertical = (int)(CustomerNameCenterVertical * w);
                _customerNameSize = (int)(CustomerNameSize * w);

                _orderNoCenterVertical = (int)(OrderNoCenterVertical * w);
                _orderNoSize = (int)(OrderNoSize * w);

                _statusIconSize = (int)(StatusIconSize * w);
                _statusTextSize = (int)(StatusTextSize * w);
                _statusCenterVertical = (int)(StatusCenterVertical * w);

                _reportNoTextLeft = (int)(ReportNoTextLeft * w);
                _reportNoIconLeft = (int)(ReportNoIconLeft * w);

                _dateTextLeft = (int)(DateTextLeft * w);
                _dateIconLeft = (int)(DateIconLeft * w);

                _uploadIconRight = (int)(UploadIconRight * w);
                _uploadIconSize = (int)(UploadIconSize * w);

                _canvasWidth = w;
                _canvasHeight = h;
            }

            // The layout is refreshed before this check, so the shared cache stays current even
            // when the cell is empty.
            if (_item == null)
            {
                return;
            }
            
            canvas.DrawColor(Color.White);

            var imgPath = _item.MainPartsThumbnailPath;
            if (!string.IsNullOrEmpty(imgPath))
            {
                var bm = Utils.ImageCache.GetInstance().GetImage(imgPath);
                // On a cache miss the thumbnail is skipped in this pass; LoadImage invalidates
                // once its load completes, and the next OnDraw asks the cache again.
                if (bm == null)
                {
                    LoadImage(imgPath);
                }
                else
                {
                    var degrees = _item.MainPartsTnumbnailRotateDegrees;
                    // The thumbnail is a square whose side equals the cell height, placed at the
                    // left edge and rotated by the report's stored degrees.
                    Utils.Drawer.DrawImage(canvas, bm, 273, 0, 0, _canvasHeight, _canvasHeight, degrees);
                }
            }

            var modelText = string.Format("{0} #{1}", _item.ModelName, _item.SerialNumber);
            if (!string.IsNullOrEmpty(modelText))
            {
                // The model line's color follows the same upload rules as the status icon.
                var modelColor = GetModelTextColor(_item);
                Utils.Drawer.DrawText(canvas, modelText, 16, _textLeft, _modelCenterVertical, _modelSize, modelColor);
            }

            var customerName = _item.CustomerName;
            if (!string.IsNullOrEmpty(customerName))
            {
                Utils.Drawer.DrawText(canvas, customerName, 16, _textLeft, _customerNameCenterVertical, _customerNameSize, Color.Gray);
            }

            var orderNo = _item.OrderNo;
            if (!string.IsNullOrEmpty(orderNo))
            {
                Utils.Drawer.DrawText(canvas, orderNo, 16, _textLeft, _orderNoCenterVertical, _orderNoSize, Color.Gray);
            }

            // The report-number and date icons are drawn even when their text is absent, so the
            // status line keeps the same layout on every row.
            Utils.Drawer.DrawImage(canvas, _reportNoIcon, 784, _reportNoIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);
            var reportNoText = ((ReportBase)_item).ReportId;
            if (!string.IsNullOrEmpty(reportNoText))
            {
                Utils.Drawer.DrawText(canvas, reportNoText, 16, _reportNoTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            Utils.Drawer.DrawImage(canvas, _dateIcon, 784, _dateIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);
            // default(DateTime) marks an unset date, and then only the icon is shown. The date
            // uses the translated list format with the invariant culture, so the result does not
            // depend on the device's culture settings.
            if (_item.InspectionDate != default(DateTime))
            {
                var formatString = GarteLix.Common.Util.GetTranslateString("Common_Regex_DateFormatForList");
                var inspectionDateText = _item.InspectionDate.ToString(formatString, CultureInfo.InvariantCulture);
                Utils.Drawer.DrawText(canvas, inspectionDateText, 16, _dateTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            var uploadIcon = GetStatusIcon(_item);
            Utils.Drawer.DrawImage(canvas, uploadIcon, 800, _uploadIconRight, _statusCenterVertical, _uploadIconSize, _uploadIconSize);
        }

        /// <summary>
        /// The checks run in order. An empty id or a temporary report returns UploadIcon[1] before
        /// any parsing, an id that parses to 0 or more returns UploadIcon[0], and a negative id
        /// such as -3 returns UploadIcon[2]. Int32.Parse throws on an id that is not an integer.
        /// </summary>
        private static Bitmap GetStatusIcon(Report report)
        {
            var reportId = ((ReportBase)report).ReportId;
            if (string.IsNullOrEmpty(reportId))
            {
                return UploadIcon[1];
            }

            if (report.IsTemporary)
            {
                return UploadIcon[1];
            }

            if (Int32.Parse(reportId) >= 0)
            {
                return UploadIcon[0];
            }

            return UploadIcon[2];
        }

        /// <summary>
        /// Uses the same branch order as GetStatusIcon: black only for a non-temporary report whose
        /// id parses to 0 or more, such as "12"; empty, temporary or negative ids use
        /// NoUploadedTextColor.
        /// </summary>
        private static Color GetModelTextColor(Report report)
        {
            var reportId = ((ReportBase)report).ReportId;
            if (string.IsNullOrEmpty(reportId))
            {
                return NoUploadedTextColor;
            }

            if (report.IsTemporary)
            {
                return NoUploadedTextColor;
            }

            if (Int32.Parse(reportId) >= 0)
            {
                return Color.Black;
            }

            return NoUploadedTextColor;
        }

        /// <summary>
        /// Runs without being awaited, so OnDraw returns without waiting for it. After the await
        /// completes, Invalidate makes OnDraw look up the same path in the image cache again.
        /// </summary>
        private async void LoadImage(string path)
        {
            await Utils.ImageCache.GetInstance().CreateBitmapFromFile(path, false, 640);

            if (!_disposing)
            {
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Recorded after base disposal, so LoadImage can skip its redraw when its load
            // finishes after the view is gone.
            _disposing = disposing;
        }
    }
}
