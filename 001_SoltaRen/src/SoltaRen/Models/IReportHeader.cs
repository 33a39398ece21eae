/*
 * Describes a report header. The inspection and series categories can be reassigned, while the
 * inspection date, the Draviria flag, the machine identifiers and the customer details are
 * read-only.
 */
using System;

namespace SoltaRen.Models
{
    public interface IReportHeader
    {
        string InspectionCategory { get; set; }
        string SeriesCategory { get; set; }
        DateTime InspectionDate { get; }
        bool Draviria { get; }
        string Manufacturer { get; }
        string Pin { get; }
        string ModelCode { get; }
        string ModelName { get; }
        string SerialNumber { get; }
        string CustomerCode { get; }
        string CustomerName{ get; }
        string CustomerAdNumber { get; }
    }

}
