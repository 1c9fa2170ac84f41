/*
 * Manages named device groups in the DeviceGroup table over the shared SQLite connection. Insert
 * returns the new row ID and FindByName maps a name back to its ID; the other methods list groups,
 * rename one, or delete one, with rename and delete matching on ID.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.Entity;
using ZALDAVAN.DataAccess.DataBase.SQLite;

namespace ZALDAVAN.DataAccess
{
    public class DeviceGroupDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<DeviceGroup> GetAll()
        {
            return cnn.Query<DeviceGroup>("select * from DeviceGroup").ToList();
        }

        /// <summary>
        /// 修改名称
        /// </summary>
        public void UpdateName(DeviceGroup deviceGroup)
        {
            cnn.Execute("Update  DeviceGroup set  Name  = @Name  where ID=@ID", deviceGroup);
        }

        /// <summary>
        /// 按名称查找 
        /// </summary>
        public int FindByName(string groupName)  
        {
            // ExecuteScalar reads the first column of the first row, so an unknown name gives the
            // int default 0 and duplicate names give only the first matching ID.
            return cnn.ExecuteScalar<int>("select ID from   DeviceGroup where  Name  = @Name", new { Name = groupName });
        }

        /// <summary>
        /// 按ID删除
        /// </summary>
        public void DeleteById(DeviceGroup deviceGroup)
        {
            cnn.Execute("delete from   DeviceGroup  where ID=@ID ", deviceGroup);
        }  

        /// <summary>
        /// 插入
        /// </summary>
        public int Insert(DeviceGroup deviceGroup)
        {           
            // Both statements run as one command on the same connection, so last_insert_rowid()
            // returns the ID just generated for this insert.
            return cnn.ExecuteScalar<int>("INSERT INTO  DeviceGroup  ( Name) VALUES  ( @Name  );select last_insert_rowid();", deviceGroup);
        }

    }
}
