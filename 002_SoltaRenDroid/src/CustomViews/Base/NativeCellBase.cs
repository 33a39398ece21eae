/*
 * Base for native Android cell views bound to a Forms Cell. It exposes that cell as the native
 * element and gives subclasses virtual hooks for property changes and refreshes.
 */
using SoltaRen.Models.Core;
using SoltaRen.Controls.Cell;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SoltaRen.Droid.CustomViews.Base
{
    public class NativeCellBase : Android.Widget.LinearLayout, INativeElementView
    {
        public Cell FormsCell { get; set; }
        Element INativeElementView.Element => FormsCell;

        /// <summary>
        /// The formsCell argument is not stored, so FormsCell stays null until it is assigned
        /// separately.
        /// </summary>
        public NativeCellBase(Context context, Cell formsCell) : base(context)
        {
        }

        public virtual void CellPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        public virtual void UpdateCell()
        {
        }
    }
}
