/*
 * Carries the application version and language code between the DBClassMasterInfo row and the
 * ClassMasterInfo model, using one static copy method for each direction.
 */
using SoltaRen.Models;
using SQLite;

namespace SoltaRen.Database.Models
{
	public class DBClassMasterInfo : DBObject
	{

		public string ApplicationVersion { get; set; }

		public string LanguageCode { get; set; }

        public static ClassMasterInfo CreateClassMasterInfo(DBClassMasterInfo obj)
        {
            return new ClassMasterInfo
            {
                ApplicationVersion = obj.ApplicationVersion,
                LanguageCode = obj.LanguageCode
            };
        }

        /// <summary>
        /// Only the two strings are copied, so the fields inherited from DBObject stay at whatever
        /// the new row starts with.
        /// </summary>
        public static DBClassMasterInfo CreateDBClassMasterInfo(ClassMasterInfo obj)
        {
            return new DBClassMasterInfo
            {
                ApplicationVersion = obj.ApplicationVersion,
                LanguageCode = obj.LanguageCode

            };
        }

	}
}
