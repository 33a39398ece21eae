using SQLite;
namespace SoltaRen.Database.Models
{
    /// <summary>
    /// マスタ情報基底クラス
    /// </summary>
    public class MasterDBObject : DBObject
    {
        /// <summary>
        /// マスタ情報クラスのバージョン
        /// </summary>
        public int MasterVersion { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MasterDBObject(int version)
        {
            // Stores the value passed by the derived constructor. Every subclass shown here passes
            // 1.
            MasterVersion = version;
        }
    }
}
