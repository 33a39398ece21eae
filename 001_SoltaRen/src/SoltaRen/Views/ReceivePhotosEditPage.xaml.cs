/*
 * Xamarin.Forms page deriving from PageBase; its code only loads the layout declared in its XAML.
 */
using SoltaRen.Base;
using Prism.Navigation;
using Xamarin.Forms;

namespace SoltaRen.Views
{
    /// <summary>受領した状態の画像リスト画面</summary>
    public partial class ReceivePhotosEditPage : PageBase
    {
        #region メンバ定数

        /// <summary>
        /// Holds the class name as a constant string.
        /// </summary>
        public const string Name = "ReceivePhotosEditPage";

        #endregion


        #region 初期化

        /// <summary>
        /// 受領した状態の画像リスト画面
        /// </summary>
        public ReceivePhotosEditPage()
        {
            // Builds the XAML-declared controls, which must happen before any of them are used.
            InitializeComponent();
        }

        #endregion
    }
}
