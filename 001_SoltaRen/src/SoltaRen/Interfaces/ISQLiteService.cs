/*
 * Returns a sqlite-net SQLiteConnection for the given database file name.
 */
using SQLite;

namespace SoltaRen.Interfaces
{
    public interface ISQLiteService
    {
        SQLiteConnection GetConnection(string fileName);
    }
}
