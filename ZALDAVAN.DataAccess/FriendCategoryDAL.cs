/*
 * Adds FriendCategory rows keyed by device serial and name and returns their new IDs, and maps
 * query results onto FriendCategory objects, all on the shared SQLite connection. The single-row
 * lookups sort by Name descending to pick a last entry, optionally for one serial.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.Entity;
using ZALDAVAN.DataAccess.DataBase.SQLite;

namespace ZALDAVAN.DataAccess
{
    public class FriendCategoryDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<FriendCategory> GetAll()
        {

            // The direct cast relies on Dapper's default buffered Query returning a List.
            return (List<FriendCategory>)cnn.Query<FriendCategory>("select *  from FriendCategory order by Name ");
        }

        public void AddCount(string serial, string category)
        {
            cnn.Execute("Update FriendCategory set Count=Count+1 where Serial=@Serial and Name=@Name", new { Serial = serial, Name = category });
        }

        public FriendCategory GetLast()
        {
            return cnn.Query<FriendCategory>("select *  from FriendCategory order by Name desc ").FirstOrDefault();
        }
        public FriendCategory GetLastBySerial(string serial)
        {
            return cnn.Query<FriendCategory>("select *  from FriendCategory where  serial=@Serial  order by Name desc ", new { Serial = serial }).FirstOrDefault();
        }

        public int Insert(FriendCategory friendCategory)
        {
            // The insert and last_insert_rowid() run as one command on the shared connection, so
            // the returned int is this new row's ID.
            return cnn.ExecuteScalar<int>("Insert into FriendCategory(Serial,Name) Values(@Serial,@Name);select last_insert_rowid();", friendCategory);
        }
    }
}
