using SoltaRen.Controls.Base;
using SoltaRen.Models;

namespace SoltaRen.Controls
{
    /// <summary>Image flipper over the disassembly (reman) parts.</summary>
    public class RemanPartsImageFlipper : ImageFlipperBase<RemanPartMaster>
    {
    }
}
