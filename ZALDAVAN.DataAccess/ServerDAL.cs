/*
 * Keeps servers, each with a name, address, token and Enabled flag, in the Server table on the
 * shared SQLite connection. Insert and Update write Enabled as the text 'true', and GetAll returns
 * only rows holding exactly that text.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.Entity;
using ZALDAVAN.DataAccess.DataBase.SQLite;

namespace ZALDAVAN.DataAccess
{
    public class ServerDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public void Enabled(Server Server)
        {
            cnn.Execute("Update   Server  set Enabled =@Enabled where ID=@ID ", Server);
        }

        public void EnabledAll(bool enable)
        {
            cnn.Execute("Update   Server  set Enabled =@Enabled", new { Enabled = enable ? "true" : "false" });
        }

        public void Update(Server Server)
        {
            // Saving edits also sets Enabled to 'true', so an edited server shows up in GetAll
            // again even if it was disabled.
            cnn.Execute("Update  Server  set Name=@Name,Address=@Address,Token=@Token,Enabled='true' where ID=@ID ", Server);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="Server"></param>
        public void Insert(Server Server)
        {
            var transaction = cnn.BeginTransaction();
            try
            {
                // Removing any row with the same Address first keeps one row per address; in the
                // transaction a failed insert also undoes this delete, leaving the old row, and the
                // exception reaches the caller.
                cnn.Execute("Delete   from  Server  Where Address=@Address", Server);
                cnn.Execute("Insert  INTO Server  ( Name,  Address,Token,Enabled) VALUES  ( @Name, @Address,@Token,'true')", Server);
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 按ID删除
        /// </summary>
        /// <param name="Server"></param>
        public void DeleteById(Server Server)
        {
            cnn.Execute("delete from   Server  where ID=@ID ", Server);
        }

        public Server GetByAddress(Server server)
        {
            // Returns the first row with that address, or null, whatever its Enabled value.
            return cnn.Query<Server>("select * from Server where Address=@Address ", server).FirstOrDefault();
        }

        public List<Server> GetAll()
        {
            return cnn.Query<Server>("select * from Server where Enabled='true'").ToList();
        }
    }
}
