/*
 * Parameter names for a URL scheme. The key text can differ from the constant name: SerialNumber
 * is "SerialNo", GesId is "UserId" and the two code keys end in "Code".
 */
namespace GarteLix.Common
{
    public static class UrlSchemeKeys
    {
        public const string WorkOrderNo = "WorkOrderNo";
        public const string ModelName = "ModelName";
        public const string SerialNumber = "SerialNo";
        public const string Pin = "Pin";
        public const string InspectionTypeCode = "InspectionCode";
        public const string MachineTypeCode = "MachineCode";

        public const string GesId = "UserId";
        public const string GesPassword = "Password";
    }
}
