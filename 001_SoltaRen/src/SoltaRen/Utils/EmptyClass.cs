/*
 * Holds only an empty public constructor, with no state or behavior.
 */
namespace SoltaRen.Utils
{
    public class EmptyClass
    {
        public EmptyClass()
        {
        }
    }
}
