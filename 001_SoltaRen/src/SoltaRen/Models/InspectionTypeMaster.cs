/*
 * Holds one inspection-type master row as seven string properties and contains no logic beyond a
 * ToString override.
 */
using SoltaRen.Database.Models;

using SQLite;

namespace SoltaRen.Models
{
    public class InspectionTypeMaster 
   {
        public string InspectionCode { get; set; }
        public string InspectionName { get; set; }
        public string MachineCode { get; set; }
        public string MachineName { get; set; }
        public string MajorCode { get; set; }
        public string MinorCode { get; set; }
        public string OrderNumber { get; set; }

        /// <summary>
        /// Lists all seven properties in a fixed bracketed form, and string.Format renders any null
        /// property as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[InspectionTypeMaster: InspectionCode={0}, InspectionName={1}, MachineCode={2}, MachineName={3}, MajorCode={4}, MinorCode={5}, OrderNumber={6}]", InspectionCode, InspectionName, MachineCode, MachineName, MajorCode, MinorCode, OrderNumber);
        }
    }
}
