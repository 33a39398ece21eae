/*
 * Converts class master records between the DBClassMaster database row and the ClassMaster model,
 * copying the major and minor codes and names field for field in both directions.
 */
using SoltaRen.Models;
using SQLite;

namespace SoltaRen.Database.Models
{
	public class DBClassMaster : DBObject
	{
        public string MajorCode { get; set; }

		public string MajorName { get; set; }

		public string MinorCode { get; set; }

		public string MinorName { get; set; }

        /// <summary>
        /// Only the four code and name fields are copied, so the Id and Deleted values inherited
        /// from DBObject do not reach the ClassMaster. A null obj throws NullReferenceException.
        /// </summary>
        public static ClassMaster CreateClassMaster(DBClassMaster obj)
        {
            return new ClassMaster
            {
                MajorCode = obj.MajorCode,
                MajorName = obj.MajorName,
                MinorCode = obj.MinorCode,
                MinorName = obj.MinorName,
            };
        }

        public static DBClassMaster CreateDBClassMaster(ClassMaster obj)
        {
            return new DBClassMaster
            {
                MajorCode = obj.MajorCode,
                MajorName = obj.MajorName,
                MinorCode = obj.MinorCode,
                MinorName = obj.MinorName,
            };
        }

	}
}
