/*
 * A generic clone contract whose Clone returns the type T rather than object.
 */
namespace SoltaRen.Models.Core
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
