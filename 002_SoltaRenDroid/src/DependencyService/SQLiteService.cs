/*
 * Opens a sqlite-net connection to fileName in the Personal folder. The true argument stores
 * DateTime values as ticks, and each call returns a new connection.
 */
using SoltaRen.Interfaces;
using System;
using System.IO;
using SQLite;

namespace SoltaRen.Droid.DependencyService
{
    public class SQLiteService : ISQLiteService
    {
        public SQLiteConnection GetConnection(string fileName)
        {
            string documentPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string dbPath = Path.Combine(documentPath, fileName);
            var conn = new SQLiteConnection(dbPath, true);

            return conn;
        }
    }
}
