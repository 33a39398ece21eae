/*
 * A value-type pair of an int Id and a string Key, copied on each assignment.
 */
namespace SoltaRen.Models
{
    public struct SuggestResult
    {
        public int Id;
        public string Key;
    }
}
