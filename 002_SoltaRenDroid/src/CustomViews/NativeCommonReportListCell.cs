/*
 * Draws one row of an inspection-report list onto a Canvas: a thumbnail, the model and serial
 * number, the customer name, the order and factory numbers, and a status line with report number,
 * inspection date and an upload-state icon. Positions and sizes are fixed ratios of the cell
 * width, turned into pixels in OnDraw and kept in static fields, so every cell shares them. The
 * icon bitmaps are decoded once into static fields by the first cell constructed. SetItem stores
 * the report and calls Invalidate. OnDraw reads the cached layout. LoadImage redraws the cell once
 * a missing thumbnail has been read.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using GarteLix.Common;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using System.Globalization;
using Util = GarteLix.Common.Util;

namespace SoltaRen.Droid.CustomViews
{
    /// <summary>
    /// 点検報告書一覧セルのViewクラス
    /// </summary>
    public class NativeCommonReportListCell : View
    {
        /// <summary>
        /// Reference width that the ratio constants below are scaled against; it is also used to
        /// build the number passed when drawing the upload icon.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750;

        // セルの左端からの位置 / セルの幅
        // 例) Width = 100, TextMargin = .3f の場合 テキスト左端はセル左端から (100 * .3f) = 30の位置
        private const float TextLeft = .3f;

        // セルの幅に対する比率
        private const float ModelCenterVertical = .048f;
        /// <summary>
        /// Each ratio is a pixel value divided by 750, so a 750-pixel-wide cell gets back the whole
        /// number: ModelSize 0.050666668 * 750 = 38, StatusTextSize 0.037333332 * 750 = 28.
        /// </summary>
        private const float ModelSize = .050666668f;
        private const float CustomerNameCenterVertical = .10666667f;
        private const float CustomerNameSize = .042666666f;
        private const float PartsInfoCenterVertical = .15466666f;
        private const float PartsInfoSize = .042666666f;
        private const float StatusCenterVertical = .216f;
        private const float ReportNoTextLeft = .34666666f;
        private const float ReportNoIconLeft = .3f;
        private const float DateTextLeft = .6306667f;
        private const float DateIconLeft = .58f;
        private const float StatusTextSize = .037333332f;  // StatusTextSize = 28f
        private const float UploadIconRight = .9866667f;
        private const float StatusIconSize = .04f;  // StatusIconSize = 30f;
        private const float UploadIconSize = .050666668f;  // UploadIconSize = 38f;

        /// <summary>
        /// Pixel values derived from the ratios. They are static, so all cells share one copy, and
        /// it is rebuilt whenever a cell of a different size draws.
        /// </summary>
        private static int _textLeft;
        private static int _modelCenterVertical;
        private static int _modelSize;
        private static int _customerNameCenterVertical;
        private static int _customerNameSize;
        private static int _partsInfoCenterVertical;
        private static int _partsInfoSize;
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
        /// Size for which the static pixel values were last computed; it starts at 0, so the first
        /// OnDraw always computes them.
        /// </summary>
        private static int _canvasWidth;
        private static int _canvasHeight;
        /// <summary>
        /// Decoded once and then reused by every cell; they are never recycled here.
        /// </summary>
        private static Bitmap _reportNoIcon;
        private static Bitmap _dateIcon;

        private static readonly Color NoUploadedTextColor = Color.Rgb(30, 157, 233);
        /// <summary>
        /// Index 0 is drawn for a report with a non-negative number, index 1 for one without a
        /// number or marked Temporary, and index 2 for a negative number; see GetStatusIcon.
        /// </summary>
        private static readonly Bitmap[] UploadIcon = new Bitmap[3];

        /// <summary>
        /// Stays null until SetItem is called; OnDraw draws nothing while it is null.
        /// </summary>
        private CommonInspectionReport _item;
        /// <summary>
        /// Checked by LoadImage after its await, because the cell can be disposed while the image
        /// is still loading.
        /// </summary>
        private bool _disposing;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public NativeCommonReportListCell(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="attrs">アトリビュートセット</param>
        public NativeCommonReportListCell(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// 親コンストラクタから呼び出されるメソッドです
        /// </summary>
        private void Initialize()
        {
            // Both constructors call this method. Each bitmap is decoded only if its static field
            // is still null, so only the first cell pays the decoding cost.
            string packageName = MainApplication.GetApplicationContext().PackageName;
            var resources = MainApplication.GetApplicationContext().Resources;

            if (_reportNoIcon is null)
            {
                // Looks up the drawable by its resource name at run time, using the application
                // package name.
                var reportNoIconResId = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_file_lightgrey", "drawable", packageName);
                _reportNoIcon = BitmapFactory.DecodeResource(resources, reportNoIconResId);
            }

            if (_dateIcon is null)
            {
                var dateIconResId = MainApplication.GetApplicationContext().Resources.GetIdentifier("ics_time_lightgrey", "drawable", packageName);
                _dateIcon = BitmapFactory.DecodeResource(resources, dateIconResId);
            }

            if (UploadIcon[0] is null)
            {
                var iconResId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_done_lightgrey", "drawable", packageName);
                UploadIcon[0] = BitmapFactory.DecodeResource(resources, iconResId);
            }

            if (UploadIcon[1] is null)
            {
                var iconResId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_upload_blue", "drawable", packageName);
                UploadIcon[1] = BitmapFactory.DecodeResource(resources, iconResId);
            }

            if (UploadIcon[2] is null)
            {
                var iconResId = MainApplication.GetApplicationContext().Resources.GetIdentifier("icm_cloud_off_blue", "drawable", packageName);
                UploadIcon[2] = BitmapFactory.DecodeResource(resources, iconResId);
            }
        }

        /// <summary>
        /// 表示するアイテムをセットします
        /// </summary>
        /// <param name="item">表示するアイテム</param>
        public void SetItem(CommonInspectionReport item)
        {
            _item = item;

            // Asks the system to call OnDraw again, so the new item appears.
            Invalidate();
        }

        /// <summary>
        /// 描画処理を行います
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            var width = Width;
            var height = Height;
            // Recomputes the pixel layout only when the size changes. Every value scales with the
            // width, including the vertical centers; the height is used only for the thumbnail.
            if ((width != _canvasWidth) || (height != _canvasHeight))
            {
                // 再描画時にサイズ変更がある場合のみ実行
                // Sizeの取得に時間がかかるようで、毎回のnewはパフォーマンスに影響する可能性があるため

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

                _canvasWidth = width;
                _canvasHeight = height;
            }

            // The layout is still updated before this return, but without an item not even the
            // white background is painted.
            if (_item is null)
            {
                return;
            }

            canvas.DrawColor(Color.White);

            // サムネイル
            var thumbnail = _item.MainPartsThumbnailPath;
            if (!string.IsNullOrEmpty(thumbnail))
            {
                var icon = ImageCache.GetInstance().GetImage(thumbnail);

                // On a cache miss nothing is drawn in this pass; LoadImage calls Invalidate after
                // the load, so OnDraw runs again and repeats the cache lookup.
                if (icon is null)
                {
                    // キャッシュにない場合は読み込む
                    LoadImage(thumbnail);
                }
                else
                {
                    // The thumbnail is drawn as a height-by-height square at the top-left corner.
                    Drawer.DrawImage(canvas, icon, 273, 0, 0, height, height, 0);
                }
            }

            // モデル名・契約製番
            var model = string.Format("{0} #{1}", _item.ModelName, _item.SerialNumber);

            if (!string.IsNullOrEmpty(model))
            {
                // Black marks a report with a non-negative number; everything else uses the blue
                // NoUploadedTextColor.
                var textColor = GetModelTextColor(_item);
                Drawer.DrawText(canvas, model, 16, _textLeft, _modelCenterVertical, _modelSize, textColor);
            }

            // 顧客名
            var customerName = _item.CustomerName;
            if (!string.IsNullOrEmpty(customerName))
            {
                Drawer.DrawText(canvas, customerName, 16, _textLeft, _customerNameCenterVertical, _customerNameSize, Color.Gray);
            }

            // オーダ番号/製造番号
            if (!string.IsNullOrEmpty(_item.OrderNo) && !string.IsNullOrEmpty(_item.FactoryManageNo))
            {
                // オーダ番号と製造番号が取得できた場合は「オーダ番号/製造番号」の形式で表示
                var partsInfo = string.Format("{0} /{1}", _item.OrderNo, _item.FactoryManageNo);

                // With OrderNo "A1" and FactoryManageNo "B2" this draws "A1 /B2". With only "A1"
                // it draws "A1", with only "B2" it draws "/B2", and with neither nothing is drawn.
                Drawer.DrawText(canvas, partsInfo, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }
            else if (!string.IsNullOrEmpty(_item.OrderNo))
            {
                // オーダ番号のみの場合はオーダ番号のみ表示
                var partsInfo = _item.OrderNo;

                Drawer.DrawText(canvas, partsInfo, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }
            else if (!string.IsNullOrEmpty(_item.FactoryManageNo))
            {
                // 製造番号のみの場合は製造番号のみ表示
                var partsInfo = string.Format("/{0}", _item.FactoryManageNo);

                Drawer.DrawText(canvas, partsInfo, 16, _textLeft, _partsInfoCenterVertical, _partsInfoSize, Color.Gray);
            }

            // アイコン
            Drawer.DrawImage(canvas, _reportNoIcon, 784, _reportNoIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);

            // 点検報告書NO
            var reportNo = _item.ReportId;
            if (!string.IsNullOrEmpty(reportNo))
            {
                Drawer.DrawText(canvas, reportNo, 16, _reportNoTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            // アイコン
            Drawer.DrawImage(canvas, _dateIcon, 784, _dateIconLeft, _statusCenterVertical, _statusIconSize, _statusIconSize);

            // 点検日
            if (_item.InspectionDate != default(System.DateTime))
            {
                // The date pattern comes from the translation resource, and InvariantCulture keeps
                // the output the same whatever the device locale. A default DateTime is treated as
                // no date and skips this step.
                var dateText = _item.InspectionDate.ToString(Util.GetTranslateString("Common_Regex_DateFormatForList"), CultureInfo.InvariantCulture);

                Drawer.DrawText(canvas, dateText, 16, _dateTextLeft, _statusCenterVertical, _statusTextSize, Color.Gray);
            }

            // アップロードアイコン
            var icon2 = GetStatusIcon(_item);

            // The icon is placed by its right edge: 0.9866667 of the width, which is 740 pixels on
            // a 750-pixel-wide cell.
            Drawer.DrawImage(canvas, icon2, (int)(BaseWidthOfDesignComp + 50), _uploadIconRight, _statusCenterVertical, _uploadIconSize, _uploadIconSize);
        }

        /// <summary>
        /// 報告書のステータスを指すアイコンを返します
        /// </summary>
        /// <param name="report">対象の報告書</param>
        /// <returns>ステータスを指すアイコン</returns>
        private static Bitmap GetStatusIcon(CommonInspectionReport report)
        {
            // The checks run in order. An empty ReportId or the Temporary flag return index 1
            // before any parsing, so only a filled, non-temporary ReportId reaches int.Parse.
            var reportNo = report.ReportId;

            if (string.IsNullOrEmpty(reportNo))
            {
                return UploadIcon[1];
            }

            if (report.Temporary)
            {
                return UploadIcon[1];
            }

            // For example, ReportId "12" gives the done icon at index 0 and "-3" gives index 2.
            // ReportId must be a valid int string at this point.
            if (int.Parse(reportNo) >= 0)
            {
                return UploadIcon[0];
            }

            return UploadIcon[2];
        }

        /// <summary>
        /// 報告書の文字色を返します
        /// </summary>
        /// <param name="report">対象の報告書</param>
        /// <returns>文字色</returns>
        private static Color GetModelTextColor(CommonInspectionReport report)
        {
            // Follows the same order of checks as GetStatusIcon, so the text is black exactly when
            // the icon is UploadIcon[0].
            var reportNo = report.ReportId;

            if (string.IsNullOrEmpty(reportNo))
            {
                return NoUploadedTextColor;
            }

            if (report.Temporary)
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
        /// 指定したパスの画像を読み込みます
        /// </summary>
        /// <param name="path">指定するファイルパス</param>
        private async void LoadImage(string path)
        {
            // async void, so OnDraw does not wait for the load and sees no exceptions from it.
            await ImageCache.GetInstance().CreateBitmapFromFile(path, false, 640);

            // Skips the redraw once Dispose(true) has run, so a disposed view is not invalidated.
            if (!_disposing)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Dispose処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Set after base.Dispose; a Dispose(false) call leaves it false, so LoadImage would
            // still call Invalidate after such a call.
            _disposing = disposing;
        }
    }
}
