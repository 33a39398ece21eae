/*
 * Keeps one shared instance of the app's state in three bindable objects: system settings,
 * signed-in user details and live device and location status. Values are written into the
 * Xamarin.Forms Application.Current.Properties dictionary. They reach storage only when
 * SavePropertiesAsync is awaited. The Load methods copy back only the keys they find, and each
 * stored value must be unboxed to the exact type it was saved with. Logout flushes the system
 * settings, clears the in-memory user fields and drops the network token, which IsLoggedIn reads
 * through RestManager. The home address is looked up through the ILocation service, but only when
 * location listening, a provider, a login and a position away from zero latitude and longitude are
 * all present.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Reactive.Bindings.Extensions;
using Xamarin.Forms;

using System.Globalization;
using System.Threading.Tasks;

namespace SoltaRen
{
    /// <summary>
    /// Singleton holding all app-wide state; the private constructor leaves the static field as the
    /// only way to get an instance.
    /// </summary>
    public class ApplicationManager
    {
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// ApplicationManagerクラスのインスタンスを取得
        /// </summary>
        public static ApplicationManager Instance
        {
            // Returns the instance built by the static initializer below, so the three settings
            // objects already exist the first time any caller touches the type.
            get { return _instance; }
        }

        /// <summary>
        /// アプリケーションシステム設定値
        /// </summary>
        public ApplicationManager.Settings ApplicationSettings { get; } = new Settings();

        /// <summary>
        /// ユーザー利用情報
        /// </summary>
        public ApplicationManager.UserSettings ApplicationUserSettings { get; } = new UserSettings();

        /// <summary>
        /// 端末情報
        /// </summary>
        public ApplicationManager.DeviceStatus ApplicationDeviceStatus { get; } = new DeviceStatus();

        /// <summary>
        /// ログインしているかどうか
        /// </summary>
        public Boolean IsLoggedIn
        {
            // Holds no local state and asks the RestManager singleton each time, so the value
            // turns false right after Logout resets the token there.
            get { return GarteLix.Network.RestManager.GetInstance().IsAuthenticated; }
        }

        /// <summary>
        /// Static readonly field, initialized once by the runtime before the type is first used; it
        /// is never replaced afterwards.
        /// </summary>
        private static readonly ApplicationManager _instance = new ApplicationManager();

        /// <summary>
        /// ログアウトの実施
        /// </summary>
        public async void Logout()
        {
            // プロパティへ保存
            await SaveProperties();

            // Runs only after SaveProperties has flushed. SaveProperties writes only
            // ApplicationSettings, so the GesId and Password entries that SaveUserSettings stored
            // in Properties are left untouched. Reset assigns backing fields directly, so bound
            // views get no change notification.
            ApplicationUserSettings.Reset();

            // The token is dropped last, after the reset, so IsLoggedIn reads false from here on.
            // Because Logout is async void, a caller returns at the first await and cannot tell
            // when these two steps have run.
            GarteLix.Network.RestManager.GetInstance().ResetToken();
        }

        /// <summary>
        /// Private so that no code outside the class can create a second manager next to Instance.
        /// </summary>
        private ApplicationManager() { }

        public void UpdateDeviceStatus()
        {
            // The culture is cleared before the lookup. If the lookup throws, CurrentCulture stays
            // null instead of keeping the old value, and CurrentLanguage then returns an empty
            // string.
            this.ApplicationDeviceStatus.CurrentCulture = null;
            // DependencyService resolves the platform's ILocalize implementation, and its culture
            // is stored in a plain auto-property that raises no change notification.
            var ilocalize = DependencyService.Get<ILocalize>();
            this.ApplicationDeviceStatus.CurrentCulture = ilocalize.GetCurrentCultureInfo();
        }

        /// <summary>
        /// Linear search using ordinal, case-sensitive string equality. Example: with codes
        /// {"A","B"}, "B" gives true and "b" gives false.
        /// </summary>
        public bool IsAuthentificatedSystemOf(string code)
        {
            // Guard for a user whose codes were never set; without it, foreach over a null array
            // would throw. An empty array also ends up returning false.
            if (this.ApplicationUserSettings.AuthentificatedSystemCodes == null)
            {
                return false;
            }

            foreach (string systemCode in this.ApplicationUserSettings.AuthentificatedSystemCodes)
            {
                if (string.Equals(code, systemCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies persisted user values into ApplicationUserSettings, one key at a time. A missing
        /// key leaves the current in-memory value unchanged, so calling this after a partial save
        /// does not reset anything.
        /// </summary>
        public void LoadUserSettings()
        {

            var properties = Application.Current.Properties;
            if (properties.ContainsKey("PropertiesDictionaryKeyGesId"))
            {
                // The first three reads use "as string", which yields null instead of throwing
                // when the stored object is not a string.
                this.ApplicationUserSettings.GesId = properties["PropertiesDictionaryKeyGesId"] as string;
            }

            if (properties.ContainsKey("PropertiesDictionaryKeyPassword"))
            {
                this.ApplicationUserSettings.Password = properties["PropertiesDictionaryKeyPassword"] as string;
            }
            if (properties.ContainsKey("PropertyKeyCountryCode"))
            {
                this.ApplicationUserSettings.CountryCode = properties["PropertyKeyCountryCode"] as string;
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyCompanyRank"))
            {
                // This is an unboxing cast, so it needs a boxed double exactly. SaveLoginUserInfo
                // stores the result of assigning to the double property CompanyRank, so the types
                // match. A boxed int or float here would throw InvalidCastException.
                this.ApplicationUserSettings.CompanyRank = (double)properties["PropertiesDictionaryKeyCompanyRank"];
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyTermsOfServiceAgreed"))
            {
                // The bool casts below need the value to have been stored as a boxed bool, as
                // SaveUserAgreement and UpdateFlagSuggestDownload do.
                this.ApplicationUserSettings.IsAgreedTerms = (bool)properties["PropertiesDictionaryKeyTermsOfServiceAgreed"];
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyTermsOfServiceAppVersion"))
            {
                // A null saved by TermsAppVersion comes back as null, because casting a null
                // object to string succeeds.
                this.ApplicationUserSettings.TermsAppVersion = (string)properties["PropertiesDictionaryKeyTermsOfServiceAppVersion"];
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyIsIntroductionMovieVisited"))
            {
                this.ApplicationUserSettings.IsIntroductionMovieVisited = (bool)properties["PropertiesDictionaryKeyIsIntroductionMovieVisited"];
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyInitialSuggest"))
            {
                this.ApplicationUserSettings.IsSuggestDataDownloaded = (bool)properties["PropertiesDictionaryKeyInitialSuggest"];
            }
            if (properties.ContainsKey("PropertiesDictionaryKeyInitialDeliverySuggest"))
            {
                this.ApplicationUserSettings.IsSuggestDeliveryDataDownloaded = (bool)properties["PropertiesDictionaryKeyInitialDeliverySuggest"];
            }
        }

        /// <summary>
        /// ユーザ保存
        /// </summary>
        public async Task SaveUserSettings(bool store, string gesId, string password)
        {
            // When store is true, the credentials go both to memory and to Properties. When store
            // is false, only the persisted keys are removed, and the in-memory GesId and Password
            // keep their values until Reset runs.
            var properties = Application.Current.Properties;

            if (store)
            {
                properties["PropertiesDictionaryKeyGesId"] = gesId;
                this.ApplicationUserSettings.GesId = gesId;

                properties["PropertiesDictionaryKeyPassword"] = password;
                this.ApplicationUserSettings.Password = password;
            }
            else
            {
                // Each key is removed only if present, so a first run with nothing stored just
                // flushes an unchanged dictionary.
                if (properties.ContainsKey("PropertiesDictionaryKeyGesId"))
                {
                    properties.Remove("PropertiesDictionaryKeyGesId");
                }
                if (properties.ContainsKey("PropertiesDictionaryKeyPassword"))
                {
                    properties.Remove("PropertiesDictionaryKeyPassword");
                }
            }

            // Awaited in both branches; until it completes, the writes or removals above exist
            // only in the in-memory dictionary.
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// ユーザ情報保存
        /// </summary>
        public async void SaveLoginUserInfo(ResponseModelSoltaRenLogin info)
        {
            // Each chained assignment stores the value in memory and then puts the assigned value,
            // typed as the property, into Properties. AuthentificationStatus, GarteLixAgree and
            // GarteLixAgreeHistory are kept in memory only, and are lost on restart until the next
            // login supplies them.
            var properties = Application.Current.Properties;

            // 国コード
            properties["PropertyKeyCountryCode"] = this.ApplicationUserSettings.CountryCode = info.CountryCode;

            // 会社権限
            properties["PropertiesDictionaryKeyCompanyRank"] = this.ApplicationUserSettings.CompanyRank = info.CompanyRank;
            //認証ステータスコード
            this.ApplicationUserSettings.AuthentificationStatus = info.AuthentificationStatus;
            //garteLix契約締結状態_ユーザー
            this.ApplicationUserSettings.GarteLixAgree = info.GarteLixAgree;
            //GarteLix契約履歴文字列
            this.ApplicationUserSettings.GarteLixAgreeHistory = info.GarteLixAgreeHistory;
            //施設番号
            properties["PropertyKeyOfficeCode"] = this.ApplicationUserSettings.OfficeCode = info.OfficeCode;

            // Because the method is async void, the caller continues before this flush finishes.
            // The country check below runs only once the flush completes.
            await Application.Current.SavePropertiesAsync();
            // Exact ordinal match on "CHN". Nothing in this class sets CanUseLocationInfo back to
            // true; only its field initializer gives it true.
            if (info.CountryCode == "CHN")
            {
                this.ApplicationSettings.CanUseLocationInfo = false;
            }
        }

        /// <summary>
        /// 利用規約の同意状態を保存
        /// </summary>
        public async Task SaveUserAgreement(bool isAgreed)
        {
            // Updates memory first and then writes the in-memory value to Properties, so both
            // sides stay equal, and the flush persists the bool that LoadUserSettings later
            // unboxes.
            this.ApplicationUserSettings.IsAgreedTerms = isAgreed;
            Application.Current.Properties["PropertiesDictionaryKeyTermsOfServiceAgreed"] = this.ApplicationUserSettings.IsAgreedTerms;
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// アプリの利用バージョンを保存
        /// </summary>
        public async Task TermsAppVersion(string appVersion)
        {
            // Same pattern for the version string; a null appVersion is stored as null and reads
            // back as null.
            this.ApplicationUserSettings.TermsAppVersion = appVersion;
            Application.Current.Properties["PropertiesDictionaryKeyTermsOfServiceAppVersion"] = this.ApplicationUserSettings.TermsAppVersion;
            await Application.Current.SavePropertiesAsync();
        }
        /// <summary>
        /// ユーザ情報（宛名）保存
        /// </summary>
        public void SaveLoginUserInfo(ResponseModelCommonLoginUserSearch info)
        {
            // Updates memory only, with no Properties write, so these name fields are empty again
            // after a restart or a Reset until this is called again. The company name comes from
            // ClientName.
            this.ApplicationUserSettings.UserFirstName = info.UserFirstName;
            this.ApplicationUserSettings.UserLastName = info.UserLastName;
            this.ApplicationUserSettings.CompanyName = info.ClientName;
        }

        /// <summary>
        /// 探す機能のダウンロードフラグを更新します。
        /// </summary>
        public async Task UpdateFlagSuggestDownload(bool downloaded)
        {
            // アプリケーション設定を保存します。
            this.ApplicationUserSettings.IsSuggestDataDownloaded = downloaded;
            // Stored as a boxed bool under the key LoadUserSettings reads into
            // IsSuggestDataDownloaded.
            Application.Current.Properties["PropertiesDictionaryKeyInitialSuggest"] = this.ApplicationUserSettings.IsSuggestDataDownloaded;
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// システム項目の情報をロードします。
        /// </summary>
        public void LoadProperties()
        {
            // Reads back the keys SaveProperties writes. Each cast must match the boxed type saved
            // there: bool for flags, int for JobTitle, DistanceUnit and both intervals, float for
            // SliderValue, double for the coordinates. A missing key keeps the field initializer,
            // for example SliderValue 0.5 or DistanceUnit -1.
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsUpdate"))
            {
                this.ApplicationSettings.IsUpdateAutomatic = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsUpdate"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsNotificate"))
            {
                this.ApplicationSettings.IsUpdateNotificate = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsNotificate"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyJobTitle"))
            {
                this.ApplicationSettings.JobTitle = (int)Application.Current.Properties["PropertiesDictionaryKeyJobTitle"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyUnit"))
            {
                this.ApplicationSettings.DistanceUnit = (int)Application.Current.Properties["PropertiesDictionaryKeyUnit"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyNotificateDistance"))
            {
                this.ApplicationSettings.NotificateInterval = (int)Application.Current.Properties["PropertiesDictionaryKeyNotificateDistance"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyUpdateDistance"))
            {
                this.ApplicationSettings.UpdateInterval = (int)Application.Current.Properties["PropertiesDictionaryKeyUpdateDistance"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsShowDistance"))
            {
                this.ApplicationSettings.UseDistanceNavigation = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsShowDistance"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsWideArea"))
            {
                this.ApplicationSettings.IsWideArea = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsWideArea"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeySearchRadiusRatio"))
            {
                // SaveProperties writes SliderValue as a boxed float, so this unboxing cast
                // matches; a value stored as a double would throw.
                this.ApplicationSettings.SliderValue = (float)Application.Current.Properties["PropertiesDictionaryKeySearchRadiusRatio"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsHeldMachineSearchAll"))
            {
                this.ApplicationSettings.IsSearchAll = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsHeldMachineSearchAll"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyHomeLatitude"))
            {
                this.ApplicationSettings.HomeLatitude = (double)Application.Current.Properties["PropertiesDictionaryKeyHomeLatitude"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyHomeLongitude"))
            {
                this.ApplicationSettings.HomeLongitude = (double)Application.Current.Properties["PropertiesDictionaryKeyHomeLongitude"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyLastUpdateDate"))
            {
                // The stored date is a string in the form UpdateHomeLastUpdateDate produces, not a
                // DateTime.
                this.ApplicationSettings.HomeLastUpdateDate = (string)Application.Current.Properties["PropertiesDictionaryKeyLastUpdateDate"];
            }
            else
            {
                // When no date was ever saved, the localized "not acquired" resource text is shown
                // instead, so HomeLastUpdateDate is not null after this method runs.
                this.ApplicationSettings.HomeLastUpdateDate = AppResources.Common_Unaquired;
            }
            if (Application.Current.Properties.ContainsKey("AskUsingGuideFunction"))
            {
                this.ApplicationSettings.AskUsingGuideFunction = (bool)Application.Current.Properties["AskUsingGuideFunction"];
            }
            else
            {
                // A missing key defaults to true, unlike the field's default of false, so a fresh
                // install starts in the asking state.
                this.ApplicationSettings.AskUsingGuideFunction = true;
            }
            if (Application.Current.Properties.ContainsKey("UsingGuideFunction"))
            {
                this.ApplicationSettings.UsingGuideFunction = (bool)Application.Current.Properties["UsingGuideFunction"];
            }
            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsResizeImage"))
            {
                this.ApplicationSettings.EditImageSize = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsResizeImage"];
            }

            if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyIsVisiableReportType"))
            {
                this.ApplicationSettings.IsVisiableReportType = (bool)Application.Current.Properties["PropertiesDictionaryKeyIsVisiableReportType"];
            }
        }

        /// <summary>
        /// システム項目の情報を更新します。
        /// </summary>
        public async Task SaveProperties()
        {
            // Writes every ApplicationSettings value that LoadProperties reads and then flushes
            // once. CanUseLocationInfo, HomeAddress, ReportSortingConditions and the location
            // search radius are not among the keys written here.
            Application.Current.Properties["PropertiesDictionaryKeyIsUpdate"] = this.ApplicationSettings.IsUpdateAutomatic;
            Application.Current.Properties["PropertiesDictionaryKeyIsNotificate"] = this.ApplicationSettings.IsUpdateNotificate;
            Application.Current.Properties["PropertiesDictionaryKeyJobTitle"] = this.ApplicationSettings.JobTitle;
            Application.Current.Properties["PropertiesDictionaryKeyUnit"] = this.ApplicationSettings.DistanceUnit;
            Application.Current.Properties["PropertiesDictionaryKeyNotificateDistance"] = this.ApplicationSettings.NotificateInterval;
            Application.Current.Properties["PropertiesDictionaryKeyUpdateDistance"] = this.ApplicationSettings.UpdateInterval;
            Application.Current.Properties["PropertiesDictionaryKeyIsShowDistance"] = this.ApplicationSettings.UseDistanceNavigation;
            Application.Current.Properties["PropertiesDictionaryKeyIsWideArea"] = this.ApplicationSettings.IsWideArea;
            Application.Current.Properties["PropertiesDictionaryKeySearchRadiusRatio"] = this.ApplicationSettings.SliderValue;
            Application.Current.Properties["PropertiesDictionaryKeyIsHeldMachineSearchAll"] = this.ApplicationSettings.IsSearchAll;
            Application.Current.Properties["PropertiesDictionaryKeyHomeLatitude"] = this.ApplicationSettings.HomeLatitude;
            Application.Current.Properties["PropertiesDictionaryKeyHomeLongitude"] = this.ApplicationSettings.HomeLongitude;
            Application.Current.Properties["PropertiesDictionaryKeyLastUpdateDate"] = this.ApplicationSettings.HomeLastUpdateDate;
            Application.Current.Properties["AskUsingGuideFunction"] = this.ApplicationSettings.AskUsingGuideFunction;
            Application.Current.Properties["UsingGuideFunction"] = this.ApplicationSettings.UsingGuideFunction;
            Application.Current.Properties["PropertiesDictionaryKeyIsResizeImage"] = this.ApplicationSettings.EditImageSize;
            Application.Current.Properties["PropertiesDictionaryKeyIsVisiableReportType"] = this.ApplicationSettings.IsVisiableReportType;

            // A single flush after all writes, so one await persists the whole batch.
            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// 自宅の位置情報を更新します。
        /// </summary>
        public async Task UpdateHomePosition(ViewModelBase vm)
        {
            // Stamps the date, then copies the device's current coordinates into the home fields.
            // The address lookup then uses those copied values, and it can come back as an empty
            // string when GetAddress's guard blocks it.
            this.UpdateHomeLastUpdateDate();
            this.ApplicationSettings.HomeLatitude = this.ApplicationDeviceStatus.Latitude;
            this.ApplicationSettings.HomeLongitude = this.ApplicationDeviceStatus.Longitude;
            this.ApplicationSettings.HomeAddress = await this.GetAddress(vm, ApplicationSettings.HomeLatitude, ApplicationSettings.HomeLongitude);
        }

        /// <summary>
        /// 位置情報の最終更新日時を更新する		
        /// </summary>
        public void UpdateHomeLastUpdateDate()
        {
            // InvariantCulture fixes the "/" date separator and the Gregorian calendar, so the
            // stored year/month/day text does not change with the device's culture.
            this.ApplicationSettings.HomeLastUpdateDate = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 位置情報の住所を取得する。	
        /// </summary>
        /// <returns>The home address task.</returns>
        public async Task LoadHomeAddress(ViewModelBase vm)
        {
            // Re-resolves the address from the stored home coordinates, for example after
            // LoadProperties restored them. The address itself is never persisted.
            this.ApplicationSettings.HomeAddress = await this.GetAddress(vm, ApplicationSettings.HomeLatitude, ApplicationSettings.HomeLongitude);
        }

        /// <summary>
        /// 指定した位置情報の住所を取得する。	
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        private async Task<string> GetAddress(ViewModelBase vm, double latitude, double longitude)
        {
            // Treats coordinates inside the open band from -0.05 to 0.05 as "no position".
            // Example: latitude 0.03 and longitude -0.01 are both in the band, so the method
            // returns an empty string. Latitude 0.03 with longitude 10.0 passes this check,
            // because both values must fall in the band.
            bool latitudeIsZero = -0.05 < latitude && latitude < 0.05;
            bool longitudeIsZero = -0.05 < longitude && longitude < 0.05;
            bool bothAreZero = latitudeIsZero && longitudeIsZero;
            // Any one failing condition returns an empty string without calling the location
            // service: not listening, neither GPS nor network provider available, not logged in,
            // or a position near zero.
            if (!this.ApplicationDeviceStatus.IsLocationListening || !this.ApplicationDeviceStatus.IsProviderAvailable || !this.IsLoggedIn || bothAreZero)
            {
                return string.Empty;
            }

            SoltaRen.Models.LatLng currentPosition = new SoltaRen.Models.LatLng
            {
                Latitude = latitude,
                Longitude = longitude,
            };

            // Resolves ILocation through the view model's dependency service rather than the
            // static DependencyService. CanUseGoogleMap is false when the country code is "CHN",
            // and that flag is passed through to the lookup.
            return await vm.GetDependencyService().Get<ILocation>().GetAddressesForPositionAsync(currentPosition, this.ApplicationUserSettings.CanUseGoogleMap);
        }

        /// <summary>
        /// 利用状況画面の表示順の情報を更新します。
        /// </summary>
        public async Task UpdateSortCondition(int sortingConditions)
        {
            // The ReportSortingConditions setter also refreshes ReportSortingConditionsAsString.
            // The int is then written under a key that LoadProperties does not read.
            this.ApplicationSettings.ReportSortingConditions = sortingConditions;

            Application.Current.Properties["PropertiesDictionaryKeySortCondition"] = this.ApplicationSettings.ReportSortingConditions;

            await Application.Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Builds a "/"-separated navigation path of nested pages, chosen from the user's settings,
        /// the connectivity state and the local suggest data.
        /// </summary>
        public string SearchPagePath
        {
            get
            {
                // When the tabbed page is not allowed, the plain search page is returned without
                // any connectivity check.
                if (!this.ApplicationUserSettings.CanShowTabbedSearchPage)
                {
                    return "SearchByMachineryInformationPage";
                }
                else
                {
                    // Both conditions are needed: offline and local suggest data present. Example:
                    // offline with no data falls through to
                    // "TabbedSearchPage/SearchByMachineryInformationPage", while offline with data
                    // gives "TabbedOfflineSearchPage/SearchByMachineryInformationPage".
                    if (!DependencyService.Get<IApplicationUtil>().IsOnline() &&
                    SuggestManager.GetInstance().IsExistData)
                    {
                        return "TabbedOfflineSearchPage" + "/SearchByMachineryInformationPage";
                    }
                    else
                    {
                        return "TabbedSearchPage" + "/SearchByMachineryInformationPage";
                    }
                }
            }
        }

        /// <summary>
        /// ステータスの変更が出来る会社かどうか判定
        /// </summary>
        public bool StatusChangeApplicableCheck()
        {
            // 制御フラグが「Y」の場合、対応にチェックを入れられるように
            if (this.ApplicationUserSettings.StatusChangeApplicableCompany == "Y")
            {
                // Ordinal comparison against "Y": "y", null and the empty string that Reset
                // assigns all give false.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// システム項目を定義するクラスです。
        /// </summary>
        public sealed class Settings : BindableBase
        {
            /// <summary>
            /// デバッグログを出すかどうか（BuildConfig.IsDebug に従う）。
            /// </summary>
            public bool IsDebugLog => BuildConfig.IsDebug;

            /// <summary>
            /// Starts true, and is turned false by SaveLoginUserInfo when the country code is
            /// "CHN".
            /// </summary>
            bool _canUseLocationInfo = true;
            /// <summary>
            /// 個人情報が利用可能かどうか
            /// </summary>
            public bool CanUseLocationInfo
            {
                // SetProperty from Prism's BindableBase assigns the value and raises
                // PropertyChanged only when the new value differs from the field. Every setter in
                // these classes relies on this.
                set { SetProperty(ref this._canUseLocationInfo, value); }
                get { return _canUseLocationInfo; }
            }

            /// <summary>
            /// 保有機械をすべて検索するかどうか。
            /// </summary>
            private bool _isSearchAll;
            public bool IsSearchAll
            {
                set { SetProperty(ref this._isSearchAll, value); }
                get { return this._isSearchAll; }
            }

            /// <summary>
            /// 広い範囲で探すかどうか。
            /// </summary>
            private bool _isWideArea;
            public bool IsWideArea
            {
                set { SetProperty(ref this._isWideArea, value); }
                get { return this._isWideArea; }
            }

            /// <summary>
            /// スライダーの値
            /// </summary>
            private float _sliderValue = 0.5f;
            /// <summary>
            /// The radius ratio defaults to 0.5. No range is enforced here, but SearchRadius below
            /// maps it as if it ran from 0 to 1.
            /// </summary>
            public float SliderValue
            {
                set { SetProperty(ref this._sliderValue, value); }
                get { return this._sliderValue; }
            }

            /// <summary>
            /// スライダーの距離
            /// </summary>
            public float SearchRadius
            {
                // Reads the backing fields directly, so changing SliderValue or IsWideArea raises
                // no notification for SearchRadius. Example: 0.5 in wide mode gives 0.5*900+100 =
                // 550, and in normal mode gives 0.5*100 = 50. A ratio of 0 to 1 spans 100 to 1000
                // in wide mode and 0 to 100 in normal mode.
                get
                {
                    if (this._isWideArea)
                    {
                        return (this._sliderValue * 900.0f) + 100.0f;
                    }
                    else
                    {
                        return this._sliderValue * 100.0f;
                    }
                }
            }

            /// <summary>
            /// 最後に取得した位置情報の緯度
            /// </summary>
            private double _homeLatitude;
            public double HomeLatitude
            {
                // Defaults to 0.0, which GetAddress treats as "no position" until
                // UpdateHomePosition or LoadProperties sets it.
                set { SetProperty(ref this._homeLatitude, value); }
                get { return this._homeLatitude; }
            }

            /// <summary>
            /// 最後に取得した位置情報の経度
            /// </summary>
            private double _homeLongitude;
            public double HomeLongitude
            {
                set { SetProperty(ref this._homeLongitude, value); }
                get { return this._homeLongitude; }
            }

            /// <summary>
            ///　最後に取得した位置情報の住所
            /// </summary>
            private string _homeAddress;
            public string HomeAddress
            {
                set { SetProperty(ref this._homeAddress, value); }
                get { return this._homeAddress; }
            }

            /// <summary>
            ///　最後に取得した位置情報の取得日
            /// </summary>
            private string _homeLastUpdateDate;
            public string HomeLastUpdateDate
            {
                set { SetProperty(ref this._homeLastUpdateDate, value); }
                get { return this._homeLastUpdateDate; }
            }

            /// <summary>
            /// 位置情報を自動的に取得するかどうか。
            /// </summary>
            private bool _isUpdateAutomatic;
            public bool IsUpdateAutomatic
            {
                set { SetProperty(ref this._isUpdateAutomatic, value); }
                get { return this._isUpdateAutomatic; }
            }

            /// <summary>
            /// 自動的に位置情報を取得する際の距離。(メートル単位)
            /// </summary>
            private int _updateInterval;
            public int UpdateInterval
            {
                set { SetProperty(ref this._updateInterval, value); }
                get { return this._updateInterval; }
            }

            /// <summary>
            /// お知らせメールを受信するかどうか。
            /// </summary>
            private bool _isUpdateNotificate;
            public bool IsUpdateNotificate
            {
                set { SetProperty(ref this._isUpdateNotificate, value); }
                get { return this._isUpdateNotificate; }
            }

            /// <summary>
            /// お知らせメールの通知を受け取る距離。(キロメートル単位)
            /// </summary>
            private int _notificateInterval;
            public int NotificateInterval
            {
                set { SetProperty(ref this._notificateInterval, value); }
                get { return this._notificateInterval; }
            }

            /// <summary>
            /// 役職
            /// </summary>
            private int _jobTitle;
            public int JobTitle
            {
                set { SetProperty(ref this._jobTitle, value); }
                get { return this._jobTitle; }
            }

            /// <summary>
            /// 距離の単位
            /// </summary>
            private int _distanceUnit = -1;
            /// <summary>
            /// Starts at -1 until LoadProperties finds a stored unit. SaveProperties writes
            /// whatever value is held, including -1.
            /// </summary>
            public int DistanceUnit
            {
                set
                {
                    SetProperty(ref this._distanceUnit, value);
                }
                get { return this._distanceUnit; }
            }

            /// <summary>
            /// アラーム範囲（日数単位）
            /// </summary>
            private int _alarmRangeAsNumberOfDays;
            public int AlarmRangeAsNumberOfDays
            {
                set { SetProperty(ref this._alarmRangeAsNumberOfDays, value); }
                // The getter clamps values of zero or below to 1, while the field keeps the raw
                // value. Example: set -3 and read 1, set 5 and read 5. Equality checks in
                // SetProperty compare against the raw field.
                get
                {
                    if (0 >= this._alarmRangeAsNumberOfDays)
                    {
                        return 1;
                    }

                    return this._alarmRangeAsNumberOfDays;
                }
            }

            /// <summary>
            /// 呼出履歴の写真細工リサイズ利用
            /// </summary>
            private bool _editImageSize;
            public bool EditImageSize
            {
                set { SetProperty(ref _editImageSize, value); }
                get { return this._editImageSize; }
            }

            /// <summary>
            /// 距離表示を利用するかどうか。
            /// </summary>
            private bool _useDistanceNavigation;
            public bool UseDistanceNavigation
            {
                set { SetProperty(ref this._useDistanceNavigation, value); }
                get { return this._useDistanceNavigation; }
            }

            /// <summary>
            /// 利用ガイド機能を利用して良いか
            /// </summary>
            private bool _askUsingGuideFunction;
            public bool AskUsingGuideFunction
            {
                set { SetProperty(ref this._askUsingGuideFunction, value); }
                get { return this._askUsingGuideFunction; }
            }

            /// <summary>
            /// 利用ガイド機能を利用するかどうか。
            /// </summary>
            private bool _usingGuideFunction;
            public bool UsingGuideFunction
            {
                set { SetProperty(ref this._usingGuideFunction, value); }
                get { return this._usingGuideFunction; }
            }

            /// <summary>
            /// 表示順の条件（文字列）。
            /// </summary>
            private string _reportSortingConditionsAsString;
            public string ReportSortingConditionsAsString
            {
                set { SetProperty(ref this._reportSortingConditionsAsString, value); }
                get { return this._reportSortingConditionsAsString; }
            }

            /// <summary>	
            /// 表示順の条件（数値）。
            /// </summary>	
            private int _reportSortingConditions;
            public int ReportSortingConditions
            {
                set
                {
                    SetProperty(ref this._reportSortingConditions, value);
                    // The display text is recomputed even when SetProperty found no change. It is
                    // assigned through its own property, so views bound to the text are notified
                    // when it differs.
                    this.ReportSortingConditionsAsString = DataSortCondition.DisplayNameOf(value);
                }
                get { return this._reportSortingConditions; }
            }

            private int _locationSearchRadius;
            /// <summary>
			/// 地域検索時の半径（整数値）		
            /// </summary>
            public int LocationSearchRadius
            {
                set
                {
                    SetProperty(ref this._locationSearchRadius, value);
                    // Same pairing: the integer option is translated through the
                    // LocationSearchRadius constants into its numeric radius.
                    this.LocationSearchRadiusAsValue = SoltaRen.Consts.LocationSearchRadius.ValueOf(value);
                }

                get { return this._locationSearchRadius; }
            }

            /// <summary>
            /// 地域検索時の半径（実数値(㎞)）。	
            /// </summary>
            private float _locationSearchRadiusAsValue;
            public float LocationSearchRadiusAsValue
            {
                set { SetProperty(ref this._locationSearchRadiusAsValue, value); }

                get
                {
                    // Anything zero or below reads as 3.0. Example: if ValueOf yields 0, consumers
                    // still get 3.0, and the field itself keeps 0.
                    return (0 < this._locationSearchRadiusAsValue) ? this._locationSearchRadiusAsValue : 3.0f;
                }
            }

            /// <summary>
            /// 「オプション品/再生部品を表示する」用変数
            /// </summary>
            private bool _isVisiableReportType;
            public bool IsVisiableReportType
            {
                set { SetProperty(ref this._isVisiableReportType, value); }
                get { return this._isVisiableReportType; }
            }
        }

        /// <summary>
        /// ユーザ設定を定義するクラスです。
        /// </summary>
        public sealed class UserSettings : BindableBase
        {
            /// <summary>
            /// コンサイト連携のユーザIDです。
            /// </summary>
            private string _gesId;
            public string GesId
            {
                set
                {
                    SetProperty(ref this._gesId, value);
                }
                get { return this._gesId; }
            }

            /// <summary>
            /// コンサイト連携のパスワードです。
            /// </summary>
            private string _password;
            public string Password
            {
                set
                {
                    SetProperty(ref this._password, value);
                }
                get { return this._password; }
            }

            /// <summary>
            ///　国コード
            /// </summary>
            private string _countryCode;
            public string CountryCode
            {
                set { SetProperty(ref this._countryCode, value); }
                get { return this._countryCode; }
            }

            /// <summary>
            ///　会社権限
            /// </summary>
            private double _companyRank;
            public double CompanyRank
            {
                set { SetProperty(ref this._companyRank, value); }
                get { return this._companyRank; }
            }

            /// <summary>
            /// 施設コード
            /// </summary>
            private string _officeCode;
            public string OfficeCode
            {
                set { SetProperty(ref this._officeCode, value); }
                get { return this._officeCode; }
            }

            /// <summary>
            /// 認証ステータスコード
            /// </summary>
            private string _authentificationStatus;
            public string AuthentificationStatus
            {
                set { SetProperty(ref this._authentificationStatus, value); }
                get { return this._authentificationStatus; }
            }

            /// <summary>
            /// コンサイト契約締結状態-ユーザ
            /// </summary>
            private int _garteLixAgree;
            public int GarteLixAgree
            {
                set { SetProperty(ref this._garteLixAgree, value); }
                get { return this._garteLixAgree; }
            }

            /// <summary>
            ///　コンサイト契約履歴
            /// </summary>
            private string _garteLixAgreeHistory;
            public string GarteLixAgreeHistory
            {
                set { SetProperty(ref this._garteLixAgreeHistory, value); }
                get { return this._garteLixAgreeHistory; }
            }

            /// <summary>
            /// ユーザの姓。
            /// </summary>
            private string _userFirstName;
            public string UserFirstName
            {
                set { SetProperty(ref this._userFirstName, value); }
                get { return this._userFirstName; }
            }

            /// <summary>
            /// ユーザの名。
            /// </summary>
            private string _userLastName;
            public string UserLastName
            {
                set { SetProperty(ref this._userLastName, value); }
                get { return this._userLastName; }
            }

            /// <summary>
            /// ユーザーの氏名
            /// </summary>
            public string UserName
            {
                // Joins first and last name with one space. A null part concatenates as empty, so
                // two null names give " ", and after Reset the result is also " ".
                get { return this._userFirstName + " " + this._userLastName; }
            }

            /// <summary>
            /// ユーザの属する会社名。
            /// </summary>
            private string _companyName;
            public string CompanyName
            {
                set { SetProperty(ref this._companyName, value); }
                // The getter turns a null company name into an empty string, so callers never see
                // null even before SaveLoginUserInfo runs.
                get { return (null != this._companyName) ? this._companyName : String.Empty; }
            }

            /// <summary>
            /// 認証済み取引先コード
            /// </summary>
            private string[] _authentificatedSystemCodes;
            public string[] AuthentificatedSystemCodes
            {
                set { SetProperty(ref this._authentificatedSystemCodes, value); }
                get { return this._authentificatedSystemCodes; }
            }

            /// <summary>
            /// 利用規約の同意状態
            /// </summary>
            private bool _isAgreedTerms;
            public bool IsAgreedTerms
            {
                set { SetProperty(ref this._isAgreedTerms, value); }
                get { return this._isAgreedTerms; }
            }

            /// <summary>
            /// SoltaRenアプリの利用バージョン
            /// </summary>
            private string _termsAppVersion;
            public string TermsAppVersion
            {
                set { SetProperty(ref this._termsAppVersion, value); }
                get { return this._termsAppVersion; }
            }

            /// <summary>
            /// イントロダクションを表示したかどうか
            /// </summary>
            private bool _isIntroductionMovieVisited;
            public bool IsIntroductionMovieVisited
            {
                set { SetProperty(ref this._isIntroductionMovieVisited, value); }
                get { return this._isIntroductionMovieVisited; }
            }

            /// <summary>
            /// 「探す」機能のデータベースのダウンロードフラグを表します。
            /// </summary>
            private bool _isSuggestDataDownloaded;
            public bool IsSuggestDataDownloaded
            {
                set { SetProperty(ref this._isSuggestDataDownloaded, value); }
                get { return this._isSuggestDataDownloaded; }
            }

            /// <summary>
            /// 「探す」機能の機械搬入時期データベースのダウンロードフラグを表します。
            /// </summary>
            private bool _isSuggestDeliveryDataDownloaded;
            public bool IsSuggestDeliveryDataDownloaded
            {
                set { SetProperty(ref this._isSuggestDeliveryDataDownloaded, value); }
                get { return this._isSuggestDeliveryDataDownloaded; }
            }

            /// <summary>
            /// ステータスの変更が可能な会社かどうかの制御フラグを表します。
            /// </summary>
            private string _statusChangeApplicableCompany;
            public string StatusChangeApplicableCompany
            {
                set { SetProperty(ref this._statusChangeApplicableCompany, value); }
                get { return this._statusChangeApplicableCompany; }
            }

            /// <summary>
            /// 位置情報をサーバへ送信できるかどうか（中国以外は送信可能）
            /// </summary>
            public bool CanSendLocationInfo
            {
                get
                {
                    // Only the exact code "CHN" blocks sending. A null or empty country code,
                    // including after Reset, allows it.
                    if (this._countryCode == "CHN")
                    {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// 探す機能の標準をタブページで表示するかどうか
            /// </summary>
            public bool CanShowTabbedSearchPage
            {
                get
                {
                    // The switch has only a default branch, so every country code, null included,
                    // gives true.
                    switch (this._countryCode)
                    {
                        default:
                            return true;
                    }
                }
            }

            /// <summary>
            /// Google Map を利用可能か
            /// </summary>
            public bool CanUseGoogleMap
            {
                get
                {
                    // Same rule as CanSendLocationInfo. GetAddress passes this flag to the
                    // location lookup.
                    if (this._countryCode == "CHN")
                    {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// 「お客様」かどうか
            /// </summary>
            public bool IsCustomer
            {
                // Inclusive threshold on the numeric rank. Example: 6.9 is not a customer and 7.0
                // is, and after Reset the rank 0.0 counts as not a customer.
                get { return 7.0 <= this._companyRank; }
            }
            /// <summary>
            /// 「お客様」でないかどうか
            /// </summary>
            public bool IsNotCustomer
            {
                get { return !this.IsCustomer; }
            }
            /// <summary>
            /// Clears the identity fields through their backing fields, so no PropertyChanged is
            /// raised. AuthentificatedSystemCodes, IsAgreedTerms, TermsAppVersion,
            /// IsIntroductionMovieVisited and both download flags keep their values.
            /// </summary>
            public void Reset()
            {
                this._gesId = String.Empty;
                this._password = String.Empty;
                this._countryCode = String.Empty;
                this._companyRank = 0.0;
                this._officeCode = String.Empty;
                this._authentificationStatus = String.Empty;
                this._garteLixAgree = 0;
                this._garteLixAgreeHistory = String.Empty;
                this._userFirstName = String.Empty;
                this._userLastName = String.Empty;
                this._companyName = String.Empty;
                this._statusChangeApplicableCompany = String.Empty;
            }
        }

        /// <summary>
        /// 端末情報を定義するクラスです。
        /// </summary>
        public sealed class DeviceStatus : BindableBase
        {
            /// <summary>
            /// 現在の位置情報の緯度
            /// </summary>
            private double _latitude;
            public double Latitude
            {
                // Updated from the location provider's values. UpdateHomePosition copies it into
                // HomeLatitude.
                set { SetProperty(ref this._latitude, value); }
                get { return this._latitude; }
            }

            /// <summary>
            /// 現在の位置情報の経度
            /// </summary>
            private double _longitude;
            public double Longitude
            {
                set { SetProperty(ref this._longitude, value); }
                get { return this._longitude; }
            }

            /// <summary>
            /// プロバイダから位置情報の変更通知を受け取れるかどうか。	
            /// </summary>
            private bool _isLocationListening;
            public bool IsLocationListening
            {
                // One of the three conditions GetAddress checks before it looks up an address.
                set { SetProperty(ref this._isLocationListening, value); }
                get { return this._isLocationListening; }
            }

            /// <summary>
            /// GPS プロバイダが利用可能かどうか。
            /// </summary>
            private bool _isGpsProviderAvailable;
            public bool IsGpsProviderAvailable
            {
                set { SetProperty(ref this._isGpsProviderAvailable, value); }
                get { return this._isGpsProviderAvailable; }
            }

            /// <summary>
            /// ネットワークプロバイダが利用可能かどうか。
            /// </summary>
            private bool _isNetworkProviderAvailable;
            public bool IsNetworkProviderAvailable
            {
                set { SetProperty(ref this._isNetworkProviderAvailable, value); }
                get { return this._isNetworkProviderAvailable; }
            }

            /// <summary>
            /// 個人アプリケーション ディレクトリへのパス
            /// </summary>
            public string PersonalDirectoryPath { get; set; }

            /// <summary>
            /// 最後に取得した位置情報の緯度の備旧
            /// </summary>
            private double _bkLatitude;

            /// <summary>
            /// 最後に取得した位置情報の経度の備旧
            /// </summary>
            private double _bkLongitude;

            /// <summary>
            /// 端末の言語
            /// </summary>
            public CultureInfo CurrentCulture { set; get; }

            /// <summary>
            /// プロバイダが利用可能かどうか。
            /// </summary>
            public bool IsProviderAvailable
            {
                // True when either the GPS or the network provider is usable. GetAddress requires
                // this together with IsLocationListening.
                get { return this._isGpsProviderAvailable || this._isNetworkProviderAvailable; }
            }

            /// <summary>
            /// 現在地情報が取れているかどうか
            /// </summary>
            public bool IsLocationAvailable
            {
                get
                {
                    // Uses an exact comparison with 0.0, unlike the ±0.05 band in GetAddress.
                    // Example: 0.01, 0.01 counts as available here, yet GetAddress would still
                    // return an empty string for it.
                    return this._isLocationListening && this._latitude != 0.0 && this._longitude != 0.0;
                }
            }

            /// <summary>
            /// 現在地情報を退避します
            /// </summary>
            public void BackupLocation()
            {
                // Copies the raw fields. Backup and restore are meant to be used as a pair around
                // a temporary change of position.
                this._bkLatitude = this._latitude;
                this._bkLongitude = this._longitude;
            }

            /// <summary>
            /// 現在地情報を退避していたものに戻します
            /// </summary>
            public void RestoreLocation()
            {
                // Writes the backing fields directly, so bound views are not notified. Without a
                // prior BackupLocation this restores 0.0, 0.0, which makes IsLocationAvailable
                // false.
                this._latitude = this._bkLatitude;
                this._longitude = this._bkLongitude;
            }

            /// <summary>
            /// 現在設定されている端末の言語
            /// </summary>
            public string CurrentLanguage
            {

                get
                {
                    // Gives the culture name, or an empty string while CurrentCulture is null, for
                    // example during or after a failed UpdateDeviceStatus.
                    return CurrentCulture?.Name ?? string.Empty;
                }
            }
        }
    }
}
