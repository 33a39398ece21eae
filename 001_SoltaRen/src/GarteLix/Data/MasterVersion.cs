/*
 * Version and language strings of the model and inspection-item masters, held in one row.
 */
namespace GarteLix.Data
{
    /// <summary>
    /// マスタのバージョン情報
    /// </summary>
    public class MasterVersion : MasterObject
    {
        public string MasterModelVersion { get; set; }
        public string MasterModelLanguage { get; set; }
        public string MasterInspectionItemVersion { get; set; }
        public string MasterInspectionItemLanguage { get; set; }
    }
}
