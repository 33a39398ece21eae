/*
 * Database row holding a reman unit's code and name. ToDbObject builds the row from an entry of
 * the unit-search response, and CreateEntity turns it into a RemanUnitData.
 */
using SoltaRen.Models;
using SoltaRen.Network.Model;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// リマン帳票のユニット情報DB情報
    /// </summary>
    public class DBRemanUnitData : DBObject
    {
        /// <summary>
        /// ユニットコード
        /// </summary>
        public string UnitCode { get; set; }

        /// <summary>
        /// ユニット名
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Only UnitCode and UnitName are copied; Id and Deleted stay on the row.
        /// </summary>
        public RemanUnitData CreateEntity()
        {
            return new RemanUnitData
            {
                UnitCode = UnitCode,
                UnitName = UnitName
            };
        }

        /// <summary>
        /// The new row has Id 0 and Deleted 0 by default. A null entity throws
        /// NullReferenceException.
        /// </summary>
        public static DBObject ToDbObject(ResponseModelRemanUnitSearch.Data entity)
        {
            return new DBRemanUnitData()
            {
                UnitCode = entity.UnitCode,
                UnitName = entity.UnitName,
            };
        }

        /// <summary>
        /// Includes Id and Deleted, which CreateEntity leaves out, so the dump shows more than the
        /// entity holds.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[RemanUnit: Id={0}, Deleted={1}, UnitCode={2}, UnitName={3}]", Id, Deleted, UnitCode, UnitName);
        }
    }
}
