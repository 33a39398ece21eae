namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 階層DB情報の基底クラス
    /// </summary>
    public class DBObjectChild : DBObject
    {
        /// <summary>
        /// 親情報プライマリーキー
        /// </summary>
        public long ParentPrimaryKey { get; set; }
    }
}
