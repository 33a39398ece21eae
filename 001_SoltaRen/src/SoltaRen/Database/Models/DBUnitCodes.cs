/*
 * Database row for one unit code and name under a parent record, with a creation date.
 * CreateEntity converts it into a UnitCodes entity, with the stored int Deleted turned into a
 * bool.
 */
using System;
using SoltaRen.Data;
using SoltaRen.Models;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// フォークリフトユニットコード一覧
    /// </summary>
    public class DBUnitCodes : DBObjectChild, IDBLoadable<UnitCodes>
    {
        /// <summary>
        /// 登録日
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// ユニットコード
        /// </summary>
        public string UnitCode { get; set; }

        /// <summary>
        /// ユニット名
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Deleted becomes true only when it is exactly 1, so 0, 2 or any other value gives false.
        /// Id maps to PrimaryKey, and ParentPrimaryKey passes through unchanged.
        /// </summary>
        public UnitCodes CreateEntity()
        {
            return new UnitCodes
            {
                PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
                CreateDate = this.CreateDate,
                ParentPrimaryKey = this.ParentPrimaryKey,
                UnitCode = UnitCode,
                UnitName = UnitName
            };
        }

        /// <summary>
        /// Prints Deleted as the stored int, not the bool the entity receives. ParentPrimaryKey is
        /// not part of the output.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[UnitCodes: Id={0}, Deleted={1}, CreateDate={2}, UnitCode={3}, UnitName={4}]", Id, Deleted, CreateDate, UnitCode, UnitName);
        }
    }
}
