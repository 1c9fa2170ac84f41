/*
 * Provides the one SQLite connection that every DAL class shares, each taking it in a field
 * initializer when constructed. GetInstance creates the single repository with double-checked
 * locking. SimpleDbConnection creates the connection once and reopens it whenever it is found
 * closed.
 */
using System;
using System.Data.SQLite;

namespace ZALDAVAN.DataAccess.DataBase.SQLite
{
    public class SqLiteBaseRepository
    {
        private static SqLiteBaseRepository instance;
        public static string DbFile
        {
            // The path follows Environment.CurrentDirectory, so the file opened depends on the
            // working directory at the moment the connection is first created.
            get { return Environment.CurrentDirectory + "\\GCConfig"; }
        }
        private static SQLiteConnection _simpleDbConnection;

        public SQLiteConnection SimpleDbConnection()
        {
            if (_simpleDbConnection == null)
            {
                _simpleDbConnection = new SQLiteConnection("Data Source=" + DbFile);
            }
            if (_simpleDbConnection.State == System.Data.ConnectionState.Closed)
            {
                _simpleDbConnection.Open();                
            }
            return _simpleDbConnection;
        }

        private SqLiteBaseRepository() { }
        private static object _lock = new object();
        public static SqLiteBaseRepository GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new SqLiteBaseRepository();
                    }
                }
            }
            return instance;
        }
    }
}
