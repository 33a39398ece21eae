/*
 * Code-behind for a XAML page derived from Base.PageBase; its markup is compiled at build time and
 * the constructor only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    /// <summary>
    /// Parts編集ページ
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceivePartsEditPage : Base.PageBase
    {
        /// <summary>
        /// ページ名
        /// </summary>
        public const string Name = "ReceivePartsEditPage";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReceivePartsEditPage()
        {
            // Builds the controls declared in the XAML, so named elements can be used only after
            // this call.
            InitializeComponent();
        }
    }
}
