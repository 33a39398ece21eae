/*
 * Database row recording the version and language of the model master and of the inspection-item
 * master. CreateEntity loads the row into a MasterVersion entity. This is separate from the
 * inherited int MasterVersion property, which the constructor sets to 1 and which CreateEntity
 * does not copy.
 */
using GarteLix.Data;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// バージョンマスタDB情報
    /// </summary>
    public class DBMasterVersion : MasterDBObject, IDBLoadable<MasterVersion>
    {
        /// <summary>
        /// 機種マスタバージョン
        /// </summary>
        public string MasterModelVersion { get; set; }

        /// <summary>
        /// 機種マスタ言語
        /// </summary>
        public string MasterModelLanguage { get; set; }

        /// <summary>
        /// 点検項目マスタメジャーバージョン
        /// </summary>
        public string MasterInspectionItemVersion { get; set; }

        /// <summary>
        /// 点検項目マスタ言語
        /// </summary>
        public string MasterInspectionItemLanguage { get; set; }

        /// <summary>
        /// Every row starts with the inherited MasterVersion number set to 1.
        /// </summary>
        public DBMasterVersion() : base(1)
        {
        }

        /// <summary>
        /// Copies the four version and language strings as they are, with Id becoming Primarykey.
        /// </summary>
        public MasterVersion CreateEntity()
        {
            return new MasterVersion
            {
                Primarykey = this.Id,
                MasterModelVersion = this.MasterModelVersion,
                MasterModelLanguage = this.MasterModelLanguage,
                MasterInspectionItemVersion = this.MasterInspectionItemVersion,
                MasterInspectionItemLanguage = this.MasterInspectionItemLanguage,
            };
        }
    }
}
