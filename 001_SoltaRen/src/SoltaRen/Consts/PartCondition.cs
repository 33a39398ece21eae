using System;
using SoltaRen.Resx;

namespace SoltaRen.Consts
{
    /// <summary>
    /// Condition of a photographed part. StatusIndex is the position in DisplayNames (the picker),
    /// StatusCode the code in Values that is stored and sent.
    /// </summary>
    public static class PartCondition
    {
        public static readonly int[] Values = { 0, 1, 2 };

        public static readonly string[] DisplayNames = {
            AppResources.Common_PartsCondition_NotParticular,
            AppResources.Common_PartsCondition_Particular,
            AppResources.Common_PartsCondition_Attention
        };

        /// <summary>Android drawables of the condition icons, in DisplayNames order.</summary>
        public static readonly string[] IconResourceName = {
            "part_condition_not_particular",
            "part_condition_particular",
            "part_condition_attention"
        };

        /// <summary>
        /// Code at the given picker position; outside the list, the first code.
        /// </summary>
        public static int CodeAt(int index)
        {
            return (0 <= index && index < Values.Length) ? Values[index] : Values[0];
        }

        /// <summary>
        /// Picker position of the given code; an unknown code gives the first position.
        /// </summary>
        public static int IndexOf(int code)
        {
            return Math.Max(0, Array.IndexOf(Values, code));
        }
    }
}
