/*
 * Gives bindable models a numeric Id alongside Prism change notification.
 */
using Prism.Mvvm;

namespace SoltaRen.Models
{
    public class BindableModelBase : BindableBase
    {

        public long Id { get; set; }

    }
}
