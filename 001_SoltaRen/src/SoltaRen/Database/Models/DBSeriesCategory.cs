/*
 * Database row for a model series symbol or core category code, with a Status number and an Exist
 * flag. CreateEntity maps it into a SeriesCategory.
 */
using SoltaRen.Models;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 機種型式記号DB情報
    /// </summary>
    public class DBSeriesCategory : DBObject, IDBLoadable<SeriesCategory>
    {
        /// <summary>
        /// 型式記号/コア区分コード
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// 型式記号/Exist(区分)0:型式,1:コア区分
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 型式記号/状態区分
        /// </summary>
        public bool Exist { get; set; }

        /// <summary>
        /// Copies Id into PrimaryKey along with the three columns. The inherited Deleted column is
        /// not carried over.
        /// </summary>
        public SeriesCategory CreateEntity()
        {
            return new SeriesCategory
            {
                PrimaryKey = this.Id,
                Category = this.Category,
                Status = this.Status,
                Exist = this.Exist,
            };
        }
    }
}
