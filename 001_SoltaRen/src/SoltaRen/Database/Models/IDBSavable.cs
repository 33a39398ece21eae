/*
 * Lets a type convert itself into a DBObject through ToDBObject.
 */
namespace SoltaRen.Database.Models
{
    public interface IDBSavable
    {
        DBObject ToDBObject();
    }
}
