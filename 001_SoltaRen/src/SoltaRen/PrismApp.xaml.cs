/*
 * Sets up the Prism application: the constructor takes the display's pixel width and height and
 * its density values, and fills the application's Resources dictionary with named sizes that XAML
 * can look up. Most sizes are width times a fixed ratio, cut to an int. The login sizes instead
 * use a frame fitted to a 1:1.78 portrait shape. Font sizes are corrected so the user's font scale
 * setting does not change them. At startup the app registers its pages with the container, opens
 * the SQLite manager, refreshes device status and goes to the login page. While running, it writes
 * refreshed tokens into Application.Current.Properties and saves them, and it suspends or resumes
 * inspection when the app goes to the background or comes back.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism;
using Prism.Unity;
using Prism.Logging;
using Prism.Navigation;
using GarteLix.Network;
using SoltaRen.Database;

namespace SoltaRen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrismApp : PrismApplication
    {
        // 画面構成に使用するパラメータ
        // BaseWidthは縦横どちらか短い側の基準値
        // 要素のサイズはこの値を基に算出している

        // 基準解像度
        private float BaseWidth = 750f;

        // 共通リストのセルの高さ
        private float Common_ListCellHeightRatio = 0.267f;

        // 形式検索リストのセルの高さ
        private float Search_ListCellHeightRatio = 0.2186f;

        // 部品状態ボタンの幅
        private float Commom_PartsStatusButtonWidthRatio = 0.16f;

        // 部品状態ボタンの高さ
        private float Commom_PartsStatusButtonHeightRatio = 0.091f;

        // 一覧画面の要素の高さ
        private float ReportListPage_HeaderHeightRatio = 0.125f;

        // 部品別ステータス入力画面の要素の高さ
        private float PartsEditPage_HeightRatio = 1.707f;

        // カメラキャプチャ画面の要素の高さ
        private float CapturePage_HeightRatio = 1.707f;
        /// <summary>
        /// Image heights as a fraction of width; at width 1080 the capture image is 1036 (1036.8
        /// cut down) and the report image is 540.
        /// </summary>
        private float CapturePage_ImageHeightRatio = 0.96f;
        private float CreateReportPage_ImageHeightRatio = 0.5f;

        // キャプチャボタンの幅
        private float CapturePage_CaptureButtonSizeRatio = 0.196f;
        /// <summary>
        /// The report capture button is smaller than the capture page button: 0.125 against 0.196
        /// of width.
        /// </summary>
        private float CreateReportPage_CaptureButttonSizeRatio = 0.125f;

        // メインナビゲーションのタブ
        private float TabbedPage_HeaderHeightRatio = 0.16f;
        /// <summary>
        /// Main navigation ratios. Each one is multiplied by the width in the constructor, so at
        /// width 1080 the list width is 972 and the location button is 135.
        /// </summary>
        private float TabbedPage_ListHeaderHeightRatio = 0.096f;
        private float TabbedPage_ListWidthRatio = 0.9f;
        private float TabbedPage_LocationButtonRatio = 0.125f;
        private float TabbedPage_SearchButtonWidthRatio = 0.36f;

        // 利用規約画面
        private float TermsPage_HeaderHeightRaito = 0.15f;
        /// <summary>
        /// Terms page footer height as a fraction of width, used together with the header ratio
        /// above it.
        /// </summary>
        private float TermsPage_FooterHeightRatio = 0.25f;

        // 設定画面
        private float SettingPage_HeightRatio = 1.941f;
        /// <summary>
        /// Setting page area heights as fractions of width. At 1080 the home position area is 324,
        /// the slider area 194 (194.4 cut down) and the other areas 178.
        /// </summary>
        private float SettingPage_HomePositionAreaHeightRatio = 0.30f;
        private float SettingPage_SliderAreaHeightRatio = 0.18f;
        private float SettingPage_AreaHeightRatio = 0.165f;

        /// <summary>
        /// These report ratios are stored without an int cast, so their resources hold fractional
        /// float values, not ints.
        /// </summary>
        private float ReportCreate_MainPartsHeightRatio = 0.946f;
        private float ReportCreate_ReportInfoHeightRatio = 0.321f;
        private float ReportCreate_AlarmAreaHeightRatio = 0.08f;

        // 報告書作成画面
        private float ReportCreatePage_HeaderWidthRatio = 0.94f;
        /// <summary>
        /// Heading heights for the report creation page; at 1080 the small one is 59 and the medium
        /// one 75.
        /// </summary>
        private float ReportCreatePage_SmallHeaderHeightRatio = 0.055f;
        private float ReportCreatePage_MediumHeaderHeightRatio = 0.07f;
        private float ReportCreatePage_InputWidthRatio = 0.92f;
        private float ReportCreatePage_InputHeightRatio = 0.12f;
        /// <summary>
        /// The corner radius ratio is stored as a float, because at usual widths the value is only
        /// a few units and cutting it would lose most of it.
        /// </summary>
        private float ReportCreatePage_InputCornerRadiusRatio = 0.005f;
        private float ReportCreatePage_CommentHeightRatio = 0.25f;
        /// <summary>
        /// Main parts area height is more than the full width (1.267), so this area is taller than
        /// the screen is wide.
        /// </summary>
        private float ReportCreatePage_MainPartsArea_HeightRatio = 1.267f;

        /// <summary>
        /// Titled text height, stored as a float like the other ReportCreate_ values above.
        /// </summary>
        private float ReportCreate_TitledTextHeightRatio = 0.16f;

        // 撮影部品選択ボタン (報告書編集画面）
        private float ReportCreate_CircleButtonSizeRatio = 0.096f;

        // personal_mgr styles
        // 共通のサイズ/レイアウトプロパティ
        // 項目間のスペース
        private float Common_SmallSpacerRatio = 0.01f;
        /// <summary>
        /// Spacer ratios; at 1080 the small, medium, heading and plain spacers come to 10, 21, 13
        /// and 108.
        /// </summary>
        private float Common_MediumSpacerRatio = 0.02f;
        private float Common_HeadingSpacerRatio = 0.0125f;
        private float Common_SpacerRatio = 0.1f;

        // ボタンのサイズ
        private float Common_ButtonWidthRatio = 0.6f;
        /// <summary>
        /// Button height ratio 0.11 is twice the border radius ratio 0.055. At 1080 the height is
        /// 118 and the radius is 59, so the button ends come out fully rounded.
        /// </summary>
        private float Common_ButtonHeightRatio = 0.11f;
        private float Common_ButtonBorderRadiusRatio = 0.055f;

        // Marginに使用するサイズ
        private float Common_Space10Ratio = 0.027f;
        /// <summary>
        /// Margin ratios. The Common_MinusNN resources reuse the same ratios with a negative width.
        /// </summary>
        private float Common_Space20Ratio = 0.053f;
        private float Common_Space30Ratio = 0.08f;
        private float Common_Space40Ratio = 0.107f;

        // 共通のライン幅
        private float Common_LineRatio = 0.005f;

        // コメント欄のサイズ
        private float Common_CommentHeightRatio = 0.333f;

        // 入力アイテムのサイズ
        private float Common_InputWidthRatio = 0.92f;
        /// <summary>
        /// Shared input size, the same ratios as the ReportCreatePage input pair.
        /// </summary>
        private float Common_InputHeightRatio = 0.12f;

        // 編集ボタンのサイズ
        private float Common_EditorCircleButtonSizeRatio = 0.098f;

        // Menu menu_mgr
        private float Menu_HeaderHeightRatio = 0.451f;
        /// <summary>
        /// Menu button height ratio; at 1080 it gives 167.
        /// </summary>
        private float Menu_ButtonHeightRatio = 0.155f;

        // report_mgr
        private float CoreReportCreatePage_ImageHeightRatio = 0.4f;

        // Parts_mgr
        private float ReceiveReportCreatePage_CaptureButtonSizeRatio = 0.1f;

        /// <summary>
        /// Used only for the Disassemble_ButtonWidth resource at the end of the constructor.
        /// </summary>
        private float Disassemble_ButtonWidthRatio = 0.4f;
        //単位(dp)でのプロパティの値を設定するファイル

        /// <summary>
        /// PrismAppのコンストラクタ
        /// </summary>
        public PrismApp(IPlatformInitializer initializer = null, int width = 0, int height = 0, double density = 1, double scaledDensity = 1) : base(initializer)
        {
            // API Codeセット
            RestManager.GetInstance().SetAppCode("4");

            // fontsizeのユーザ設定を無視するための、システムフォントサイズ取得
            double fontScale = scaledDensity / density;
            // fontScale is scaledDensity/density. Dividing by it removes the user font scale, and
            // multiplying by density turns the result into pixels. With density 2 and
            // scaledDensity 2.6, fontScale is 1.3, so a named size of 13 becomes 10, then 20.
            double microSizeFontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) / fontScale;
            Resources["Micro"] = (microSizeFontSize * density);
            double smallSizeFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) / fontScale;
            Resources["Small"] = (smallSizeFontSize * density);
            double mediumSizeFontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) / fontScale;
            Resources["Medium"] = (mediumSizeFontSize * density);
            double largeSizeFontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) / fontScale;
            Resources["Large"] = (largeSizeFontSize * density);
            // The average uses the unscaled small and medium sizes and is multiplied by density
            // only once: (10 + 12) * 0.5 * 2 = 22.
            double averageFontSize = (smallSizeFontSize + mediumSizeFontSize) * 0.5;
            Resources["SmallMedium"] = (averageFontSize * density);

            // Raw pixel size as passed in. With the default arguments both are 0, and then every
            // width-derived resource below is 0 too.
            Resources["DisplayWidth"] = width;
            Resources["DisplayHeight"] = height;

            // base_mgr
            Resources["BaseScale"] = (width / BaseWidth);

            // height / 2 is integer division, so an odd height is cut down: 1921 gives 960.
            Resources["HalfDisplayHeight"] = (int)(height / 2);

            // Each value is width times ratio, and the int cast cuts it toward zero: 1080 * 0.6 =
            // 648 and 1080 * 0.055 = 59.4 gives 59.
            Resources["Common_ButtonWidth"] = (int)(width * Common_ButtonWidthRatio);
            Resources["Common_ButtonHeight"] = (int)(width * Common_ButtonHeightRatio);
            Resources["Common_ButtonBorderRadius"] = (int)(width * Common_ButtonBorderRadiusRatio);
            Resources["Common_10"] = (int)(width * Common_Space10Ratio);
            Resources["Common_20"] = (int)(width * Common_Space20Ratio);
            Resources["Common_30"] = (int)(width * Common_Space30Ratio);
            Resources["Common_40"] = (int)(width * Common_Space40Ratio);
            // The minus values are worked out from -width, and the cast cuts toward zero, so each
            // one is exactly the negative of its positive pair: -29.16 gives -29.
            Resources["Common_Minus10"] = (int)(-width * Common_Space10Ratio);
            Resources["Common_Minus20"] = (int)(-width * Common_Space20Ratio);
            Resources["Common_Minus30"] = (int)(-width * Common_Space30Ratio);
            Resources["Common_Minus40"] = (int)(-width * Common_Space40Ratio);

            // コメント欄の高さ
            Resources["Common_CommentHeight"] = (int)(width * Common_CommentHeightRatio);

            // 入力アイテム
            Resources["Common_InputWidth"] = (int)(width * Common_InputWidthRatio);
            Resources["Common_InputHeight"] = (int)(width * Common_InputHeightRatio);

            // No int cast here, so int times float gives a float resource; the minus pair below
            // gives the matching negative offset.
            Resources["ReportCreate_MainPartsHeight"] = (width * ReportCreate_MainPartsHeightRatio);
            Resources["ReportCreate_MinusMainPartsHeight"] = (-width * ReportCreate_MainPartsHeightRatio);

            Resources["ReportCreate_ReportInfoHeight"] = (width * ReportCreate_ReportInfoHeightRatio);
            Resources["ReportCreate_AlarmAreaHeight"] = (width * ReportCreate_AlarmAreaHeightRatio);

            Resources["ReportCreate_TitledTextHeight"] = (width * ReportCreate_TitledTextHeightRatio);

            Resources["ReportCreatePage_HeadingWidth"] = (int)(width * ReportCreatePage_HeaderWidthRatio);
            Resources["ReportCreatePage_SmallHeadingHeight"] = (int)(width * ReportCreatePage_SmallHeaderHeightRatio);
            Resources["ReportCreatePage_MediumHeadingHeight"] = (int)(width * ReportCreatePage_MediumHeaderHeightRatio);
            Resources["ReportCreatePage_InputWidth"] = (int)(width * ReportCreatePage_InputWidthRatio);
            Resources["ReportCreatePage_InputHeight"] = (int)(width * ReportCreatePage_InputHeightRatio);
            // Cast to float, so 1080 * 0.005 keeps its fraction and stays 5.4.
            Resources["ReportCreatePage_InputCornerRadius"] = ((float)(width * ReportCreatePage_InputCornerRadiusRatio));
            Resources["ReportCreatePage_CommentHeight"] = (int)(width * ReportCreatePage_CommentHeightRatio);

            Resources["ReportCreate_CircleButtonSize"] = (int)(width * ReportCreate_CircleButtonSizeRatio);
            // The radius halves the size before the cast, not the cut size: 103.68 gives a size of
            // 103, and 51.84 gives a radius of 51.
            Resources["ReportCreate_CircleButtonRadius"] = (int)(width * ReportCreate_CircleButtonSizeRatio * 0.5f);

            // 項目間のスペース
            Resources["Common_SmallSpacer"] = (int)(width * Common_SmallSpacerRatio);
            // Spacers follow the same width-times-ratio-then-cut rule as above.
            Resources["Common_MediumSpacer"] = (int)(width * Common_MediumSpacerRatio);
            Resources["Common_HeadingSpacer"] = (int)(width * Common_HeadingSpacerRatio);
            Resources["Common_Spacer"] = (int)(width * Common_SpacerRatio);

            // 丸型編集ボタンのサイズ
            Resources["Common_EditorCircleButtonSize"] = (int)(width * Common_EditorCircleButtonSizeRatio);
            // Same rule as the report circle button: the radius comes from the size before it is
            // cut, times 0.5.
            Resources["Common_EditorCircleButtonRadius"] = (int)(width * Common_EditorCircleButtonSizeRatio * 0.5f);

            // 共通リストのセルの高さ
            Resources["Common_ListCellHeight"] = (int)(width * Common_ListCellHeightRatio);

            // 形式検索リストのセルの高さ
            Resources["Search_ListCellHeight"] = (int)(width * Search_ListCellHeightRatio);

            // フローティングボタンのサイズ
            int floatingButtonSize = (int)(width * 0.16f);
            // The floating button size is held in a local first, so its radius halves the int that
            // was already cut: 172.8 gives 172, then a radius of 86.
            Resources["FloatingButtonSize"] = floatingButtonSize;
            // Multiplying the int by 0.5f gives a float, and the int cast cuts it back down, so an
            // odd size like 173 gives a radius of 86.
            Resources["FloatingButtonRadius"] = (int)(floatingButtonSize * 0.5f);

            // 一覧連絡画面の要素のサイズ
            Resources["ReportList_HeaderHeight"] = (int)(width * ReportListPage_HeaderHeightRatio);

            // 報告書作成画面(部品入力欄)の要素のサイズ
            Resources["ReportCreate_MainPartsAreaHeight"] = (int)(width * ReportCreatePage_MainPartsArea_HeightRatio);

            // 部品入力画面の要素のサイズ
            Resources["PartsEditPage_Height"] = (int)(width * PartsEditPage_HeightRatio);

            // カメラ画面の要素のサイズ
            Resources["CapturePage_Height"] = (int)(width * CapturePage_HeightRatio);
            // Camera and report image sizes use the ratio fields declared together near the top of
            // the class.
            Resources["CapturePage_ImageHeight"] = (int)(width * CapturePage_ImageHeightRatio);
            Resources["CreateReportPage_ImageHeight"] = (int)(width * CreateReportPage_ImageHeightRatio);
            Resources["CapturePage_CaptureButtonSize"] = (int)(width * CapturePage_CaptureButtonSizeRatio);
            Resources["CreateReportPage_CaptureButttonSize"] = (int)(width * CreateReportPage_CaptureButttonSizeRatio);

            // メインナビゲーション
            Resources["TabbedPage_HeaderHeight"] = ((int)(width * TabbedPage_HeaderHeightRatio));
            // Tab header, list header and list width are all cut to ints; at 1080 the list header
            // is 103.
            Resources["TabbedPage_ListHeaderHeight"] = (int)(width * TabbedPage_ListHeaderHeightRatio);
            Resources["TabbedPage_ListWidth"] = ((int)(width * TabbedPage_ListWidthRatio));
            Resources["TabbedPage_LocationButton"] = (int)(width * TabbedPage_LocationButtonRatio);
            // Radius is half the location button size, worked out from the size before it is cut,
            // as for the other circle buttons.
            Resources["TabbedPage_LocationButtonRadius"] = (int)(width * TabbedPage_LocationButtonRatio * 0.5f);
            Resources["TabbedPage_SearchButtonWidth"] = (int)(width * TabbedPage_SearchButtonWidthRatio);

            // 利用規約
            Resources["TermsPage_HeaderHeight"] = (int)(width * TermsPage_HeaderHeightRaito);
            // Terms footer; at 1080 it is 270, and the header is 162.
            Resources["TermsPage_FooterHeight"] = (int)(width * TermsPage_FooterHeightRatio);

            // 設定画面
            Resources["SettingPage_Height"] = (int)(width * SettingPage_HeightRatio);
            // Setting area heights, using the ratios shown in the worked numbers at the field
            // declarations.
            Resources["SettingPage_HomePositionAreaHeight"] = (int)(width * SettingPage_HomePositionAreaHeightRatio);
            Resources["SettingPage_SliderAreaHeight"] = (int)(width * SettingPage_SliderAreaHeightRatio);
            Resources["SettingPage_AreaHeight"] = (int)(width * SettingPage_AreaHeightRatio);

            // These resource keys keep the "Commom" spelling of their fields, so XAML lookups must
            // use that same spelling.
            Resources["Commom_PartsStatusButtonWidth"] = ((int)(width * Commom_PartsStatusButtonWidthRatio));
            Resources["Commom_PartsStatusButtonHeight"] = (int)(width * Commom_PartsStatusButtonHeightRatio);

            // Menu header at 1080 is 487 (487.08 cut down).
            Resources["Menu_HeaderHeight"] = (int)(width * Menu_HeaderHeightRatio);
            Resources["Menu_ButtonHeight"] = (int)(width * Menu_ButtonHeightRatio);

            // 共通ライン幅
            Resources["Common_Line"] = (int)(width * Common_LineRatio);

            // QRコードのサイズ
            Resources["QrImageSize"] = width * 0.5f;

            // タイトル付きチェックボックスの高さ
            Resources["TitledCheckBoxHeight"] = 64 * scaledDensity / density;
            // These fixed dp heights are multiplied by scaledDensity/density, so unlike the fonts
            // they grow with the user font scale: 79 * 1.3 = 102.7. They are doubles and are not
            // cut.
            Resources["TitledPickerHeight"] = 79 * scaledDensity / density;
            Resources["PickerHeight"] = 49 * scaledDensity / density;
            Resources["LocationSearchFooterHeight"] = 75 * scaledDensity / density;
            Resources["MachineSearchFooterHeight"] = 46 * scaledDensity / density;

            // margin/padding for all
            Resources["10DP"] = 10 * scaledDensity / density;
            // Fixed spacing values scaled the same way as the heights above: 15 * 1.3 = 19.5.
            Resources["15DP"] = 15 * scaledDensity / density;
            Resources["20DP"] = 20 * scaledDensity / density;

            // The frame is the largest 1:1.78 portrait rectangle that fits the display. Login
            // sizes are based on it, not on the raw width.
            float frameWidth = width;
            float frameHeight = height;

            // 縦長のグリッド設定
            if (frameHeight / frameWidth < 1.78f)
            {
                // The display is shorter than 1.78:1, so the width shrinks to fit the height. For
                // 1080x1920 the ratio is 1.7778, so frameWidth becomes 1078.65.
                frameWidth = frameHeight / 1.78f;
            }
            else
            {
                // The display is taller than 1.78:1, so the height shrinks to fit. For 1080x2340
                // the ratio is 2.17, so frameHeight becomes 1922.4. With a width of 0 the division
                // gives infinity or NaN, the test fails, and frameHeight becomes 0.
                frameHeight = frameWidth * 1.78f;
            }

            // Frame sizes are stored as floats without cutting, as are the login sizes worked out
            // from them.
            Resources["FrameHeight"] = frameHeight;
            Resources["FrameWidth"] = frameWidth;

            // ログイン画面
            Resources["Login_LogoWidth"] = frameWidth * 0.467f;
            // Login sizes use frameWidth, so on a wide display they shrink with the frame instead
            // of with the full width.
            Resources["Login_LogoHeight"] = frameWidth * 0.181f;
            Resources["Login_IconWidth"] = frameWidth * 0.467f;
            Resources["Login_IconHeight"] = frameWidth * 0.373f;
            Resources["Login_EntryWidth"] = frameWidth * 0.715f;
            Resources["Login_EntryHeight"] = frameWidth * 0.112f;
            Resources["Login_CheckBoxWidth"] = frameWidth * 0.715f;
            Resources["Login_CheckBoxHeight"] = frameWidth * 0.048f;
            Resources["Login_ButtonWidth"] = frameWidth * 0.6f;
            Resources["Login_ButtonHeight"] = frameWidth * 0.11f;
            Resources["Login_LinkWidth"] = frameWidth * 0.96f;
            Resources["Login_LinkHeight"] = frameWidth * 0.048f;

            // コア納品報告書作成画面
            Resources["CoreReportCreatePage_ImageHeight"] = (int)(width * CoreReportCreatePage_ImageHeightRatio);

            // 受入作業報告書作成画面
            Resources["RecieveReportCreatePage_CaptureButtonSize"] = ((int)(width * ReceiveReportCreatePage_CaptureButtonSizeRatio));

            // Last width-based resource: 1080 * 0.4 = 432.
            Resources["Disassemble_ButtonWidth"] = (int)(width * Disassemble_ButtonWidthRatio);
        }

        /// <summary>
        /// Static readonly, so it is worked out once, when the type is first used. Logging needs
        /// both the build flag and the log flag.
        /// </summary>
        private static readonly bool IsDebugLog = SoltaRen.Consts.BuildConfig.IsDebug && SoltaRen.Utils.Log.IsDebug;

        /// <summary>
        /// Wires up token saving. RestManager is reached through GetInstance, so the handler goes
        /// on that one shared instance.
        /// </summary>
        protected override void OnStart()
        {
            if (IsDebugLog) Debug.WriteLine(Utils.Log.GetCurrentMethodStr(0));

            // 認可トークン更新時の処理を依頼
            RestManager.GetInstance().OnTokenUpdated -= TokenUpdatedAsync;
            // The handler is removed before it is added, so running OnStart more than once still
            // leaves only one subscription and each token update is saved once.
            RestManager.GetInstance().OnTokenUpdated += TokenUpdatedAsync;
        }
        // アプリがバックグラウンドからフォアグラウンドになったとき
        protected override void OnResume()
        {
            // Resuming inspection here pairs with SuspendInspection in OnSleep.
            if (IsDebugLog) Debug.WriteLine(Utils.Log.GetCurrentMethodStr(0));

            // バックグラウンド/フォアグラウンドが起こった時 TimerのRestartとLayout直下のイベントのUnsubscribe
            Utils.InspectionManager.Instance.ResumeInspection();
        }

        // フォアグラウンドからバックグラウンドに切り替わるとき
        protected override void OnSleep()
        {
            // Inspection is suspended while the app is in the background.
            if (IsDebugLog) Debug.WriteLine(Utils.Log.GetCurrentMethodStr(0));

            // バックグラウンド/フォアグラウンドが起こった時 TimerのRestartとLayout直下のイベントのUnsubscribe
            Utils.InspectionManager.Instance.SuspendInspection();
        }

        /// <summary>
        /// Startup order: load the XAML, open the database manager, refresh device status, then
        /// navigate.
        /// </summary>
        protected override void OnInitialized()
        {
            if (IsDebugLog) Debug.WriteLine(Utils.Log.GetCurrentMethodStr(0));

            // Loads the resources declared in the XAML for this application.
            InitializeComponent();

            // Sqlite Databaseの初期化
            SQLiteManager.GetInstance();

            // ネットワーク情報と倉庫圏内情報取得
            // この処理は、ログイン画面でなく、スプラッシュ画面でもなく、アプリスタートアップで実施する
            ApplicationManager.Instance.UpdateDeviceStatus();

            // The leading "/" makes this an absolute navigation, so LoginPage becomes the new
            // root. The returned task is not awaited, so this method returns before the navigation
            // finishes.
            NavigationService.NavigateAsync($"/{nameof(Views.LoginPage)}");
        }

        // API RestManagerの認可トークン更新時の処理
        private async Task TokenUpdatedAsync(string accessToken, string refreshToken, DateTime lastTokenRefreshTime, bool onLogin)
        {
            // AccessToken
            Application.Current.Properties["AccessToken"] = accessToken;

            // RefreshToken
            Application.Current.Properties["RefreshToken"] = refreshToken;

            // LastRefreshTime
            Application.Current.Properties["TokenLastRefreshTime"] = lastTokenRefreshTime;

            // ログイン時のみ LastLoginDateTime を更新する
            if (onLogin) Application.Current.Properties["LastLoginDateTime"] = lastTokenRefreshTime;

            // Application.Current.Propertiesを保存 プロパティにつっこんで保存漏れないようにする
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Registers each page for navigation under its class name. That matches the
        /// nameof(Views.LoginPage) string used in OnInitialized.
        /// </summary>
        protected override void RegisterTypes()
        {
            // Prismを使ったPage遷移に必要な定型文
            Container.RegisterTypeForNavigation<NavigationPage>();
            // A page that is not registered here cannot be reached by name through
            // NavigationService.
            Container.RegisterTypeForNavigation<Views.RootPage>();
            Container.RegisterTypeForNavigation<Views.LoginPage>();
            Container.RegisterTypeForNavigation<Views.ReportListPage>();
            Container.RegisterTypeForNavigation<Views.CoreReportCreatePage>();
            Container.RegisterTypeForNavigation<Views.SettingPage>();
            Container.RegisterTypeForNavigation<Views.ReceiveReportCreatePage>();
            Container.RegisterTypeForNavigation<Views.DisassemblyReportCreatePage>();
            Container.RegisterTypeForNavigation<Views.InstallationReportCreatePage>();
            Container.RegisterTypeForNavigation<Views.TabbedSearchPage>();
            Container.RegisterTypeForNavigation<Views.TabbedOfflineSearchPage>();
            Container.RegisterTypeForNavigation<Views.SearchByLocationPage>();
            Container.RegisterTypeForNavigation<Views.SearchByMachineryInformationPage>();
            Container.RegisterTypeForNavigation<Views.SearchByQrCodePage>();
            Container.RegisterTypeForNavigation<Views.SearchReportQRCodePage>();
            Container.RegisterTypeForNavigation<Views.CorePartsEditPage>();
            Container.RegisterTypeForNavigation<Views.ReceivePartsEditPage>();
            Container.RegisterTypeForNavigation<Views.ReceivePhotosEditPage>();
            Container.RegisterTypeForNavigation<Views.PictureEditPage>();
            Container.RegisterTypeForNavigation<Views.DisassemblyPartsEditPage>();
            Container.RegisterTypeForNavigation<Views.CoreCapturePage>();
            Container.RegisterTypeForNavigation<Views.ReceiveCapturePage>();
            Container.RegisterTypeForNavigation<Views.DisassemblyCapturePage>();
            Container.RegisterTypeForNavigation<Views.GalleryPage>();
            Container.RegisterTypeForNavigation<Views.TermsOfServicePage>();
        }
    }
}
