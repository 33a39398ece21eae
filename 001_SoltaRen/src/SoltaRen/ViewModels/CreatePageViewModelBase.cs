/*
 * Shared base for record-creation view models. It provides bit flags that name the suggestion
 * fields, and ScrollTo and UpdateSuggest values that the view binds to. It also holds the
 * suggestion managers and two static helpers that split "code:name" strings.
 */
using SoltaRen.Base;
using SoltaRen.Interfaces;
using SoltaRen.Utils;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;

namespace SoltaRen.ViewModels
{
    public class CreatePageViewModelBase : ViewModelBase
    {
        private int _scrollTo = 0;
        private int _updateSuggest = 0;

        #region Bindings

        #region 再表示

        /// <summary>
        /// Each key is a distinct single bit, so several can be combined in one UpdateSuggest mask;
        /// for example, SuggestKeyPin | SuggestKeyModelCode gives 0x3.
        /// </summary>
        public int SuggestKeyPin { get; } = 0x00000001;
        public int SuggestKeyModelCode { get; } = 0x00000002;
        public int SuggestKeyModelName { get; } = 0x00000004;
        public int SuggestKeySerialNumber { get; } = 0x00000008;
        public int SuggestKeyCustomerCode { get; } = 0x00000010;
        public int SuggestKeyCustomerName { get; } = 0x00000020;

        public int SuggestKeyOrderNo { get; } = 0x00000080;
        public int SuggestKeyPartsNo { get; } = 0x00000100;

        /// <summary>
        /// The same bits as constants, for switching over a picked suggestion's id (0x80 is the
        /// order-number entry, whose pick refreshes the part numbers, as in the core report page);
        /// PinDirectButtonFlag marks a value typed in by hand.
        /// </summary>
        public const int InputPin = 0x0001, InputModel = 0x0002, InputModelManually = 0x0004, InputPinModel = 0x0008;
        public const int InputCustomer = 0x0010, InputCustomerManually = 0x0020;
        public const int InputPartsNumber = 0x0080, InputOrderNumber = 0x0100, PinDirectButtonFlag = 0x0200;

        public int ScrollTo
        {
            get { return _scrollTo; }
            set { SetProperty(ref _scrollTo, value); }
        }

        /// <summary>
        /// 0x00000001 PIN
        /// 0x00000002 機種コード
        /// 0x00000004 機種名
        /// 0x00000008 製造番号
        /// 0x00000010	 得意先コード
        /// 0x00000020	 得意先名
        /// 0x00000080 注文番号
        /// 0x00000100 部品番号
        /// </summary>
        public int UpdateSuggest
        {
            get { return _updateSuggest; }
            set { SetProperty(ref _updateSuggest, value); }
        }

        #endregion

        #endregion

        #region Process

        /// <summary>
        /// Both managers are obtained from GetInstance when the view model is constructed, and
        /// derived pages read them through these properties.
        /// </summary>
        public SuggestManager SgtMgr { get; } = SuggestManager.GetInstance();
        public SuggestDeliveryInfoManeger SgtdMgr { get; } = SuggestDeliveryInfoManeger.GetInstance();

        #endregion

        #region CTOR

        public CreatePageViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
        }

        #endregion

        #region Method

        /// <summary>
        /// モデルコード/得意先コード取得
        /// :を区切り文字に、左側のみ返却
        /// </summary>
        protected static string GetCode(string str)
        {
            // Null, empty, a lone colon or a leading colon all give an empty code, so a value with
            // a name but no code yields nothing.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            if (string.Equals(str, ":"))
            {
                return string.Empty;
            }
            if (str.First() == ':')
            {
                return string.Empty;
            }
            else
            {
                // Only the text before the first colon is returned. "A01:Pump" gives "A01", and a
                // string with no colon, such as "A01", comes back whole.
                return str.Split(':')[0];
            }
        }
        /// <summary>
        /// 得意先名取得
        /// :を区切り文字に、右側のみ返却
        /// </summary>
        protected static string GetName(string str)
        {
            // Null, empty, a lone colon or a trailing colon all give an empty name.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            if (string.Equals(str, ":"))
            {
                return string.Empty;
            }
            if (str.Last() == ':')
            {
                return string.Empty;
            }
            else
            {
                string[] parts = str.Split(':');
                // Only the second field is returned. "A01:Pump" gives "Pump". "A01" splits into
                // one part and gives an empty name. "a:b:c" gives "b".
                return parts.Length > 1 ? parts[1] : string.Empty;
            }
        }

        #endregion
    }
}
