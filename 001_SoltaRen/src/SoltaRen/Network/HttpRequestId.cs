using GarteLix.Network;

namespace SoltaRen.Network
{
    /// <summary>
    /// Operation ids of the Reman operations, the same numbers as in GarteLix.Network.OperationIds.
    /// </summary>
    public enum HttpRequestId
    {
        ReInspectionSearch = OperationIds.SoltaRenReInspectionSearch,
        RemanClassSearch = OperationIds.SoltaRenRemanClassSearch,
        RemanUnitSearch = OperationIds.SoltaRenRemanUnitSearch,
        RemanInstallPartsReportRegistration = OperationIds.SoltaRenRemanInstallPartsReportRegistration,
    }
}
