/*
 * Lists Friends rows and adds new friends, each carrying a FCID, serial and nickname, on the
 * shared SQLite connection.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.Entity;
using ZALDAVAN.DataAccess.DataBase.SQLite;

namespace ZALDAVAN.DataAccess
{
    public class FriendsDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<Friends> GetAll()
        {

            // Ordering by Serial puts each device's friends next to each other; the cast relies on
            // Dapper's buffered Query returning a List.
            return (List<Friends>)cnn.Query<Friends>("select *  from Friends order by Serial ");
        }

        public void Insert(Friends friend)
        {
            cnn.Execute("INSERT  INTO  Friends  (FCID,Serial,NickName) VALUES  (@FCID,@Serial,@NickName)",friend);
        }
    }
}
