/*
 * Keeps the DeviceDetail table, which links each device serial to a group ID, on the shared SQLite
 * connection. Insert saves a batch of group assignments in one transaction, and DeleteByGroupID
 * removes every member of a group.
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
    public class DeviceDetailDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<DeviceDetail> GetAll()
        {

            return cnn.Query<DeviceDetail>("select * from DeviceDetail ").ToList();
        }

        /// <summary>
        /// 插入  
        /// </summary>
        public void Insert(List<DeviceDetail> devices)
        {
            var transaction = cnn.BeginTransaction(); 
            try 
            {

                foreach (var device in devices) 
                {
                    // Deleting any existing row for the serial before inserting keeps one group
                    // per serial, so adding a device again moves it to the new group instead of
                    // adding a second row.
                    cnn.Execute("Delete  from   DeviceDetail  where Serial=@Serial ;", device);
                    cnn.Execute("Insert  into   DeviceDetail (GroupID,Serial)  Values (@GroupID,@Serial) ", device);
                }
                transaction.Commit();
            }
            catch (Exception e) 
            {
                // A failure on any device rolls back the whole batch, so no earlier device in the
                // list stays moved; the error is then rethrown.
                transaction.Rollback();
                throw;
            }  
        }

        public void DeleteByGroupID(int groupID)
        {
            cnn.Execute("Delete  from   DeviceDetail  where GroupID=" + groupID);
        }

    }
}
