using SoltaRen.Controls.Base;
using SoltaRen.Models;

namespace SoltaRen.Controls
{
    /// <summary>Image flipper over the photographed parts.</summary>
    public class PartsImageFlipper : ImageFlipperBase<Parts>
    {
    }
}
