using SQLite;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// DB情報の基底クラス
    /// </summary>
    public class DBObject
    {
        /// <summary>
        /// クラス名
        /// </summary>
        public string ClassName { get; }

        /// <summary>
        /// ユーザープライマリキー
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// 削除フラグ
        /// </summary>
        public int Deleted { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DBObject()
        {
            // GetType gives the runtime type, so each subclass records its own name, for example
            // "DBParts", not "DBObject".
            ClassName = GetType().Name;
        }
    }
}
