/*
 * A bool-valued settings row that adds nothing to its SettingPageControl base.
 */
using Xamarin.Forms;

using SoltaRen.Controls.Base;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace SoltaRen.Controls
{
    public class SettingSwitch : SettingPageControl<bool>
    {
        public SettingSwitch() : base()
        {

        }
    }
}
