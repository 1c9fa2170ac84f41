/*
 * Loads and saves application settings kept as Name/Value rows in AppSetting, on the shared SQLite
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.DataAccess.DataBase.SQLite;
using ZALDAVAN.Entity;

namespace ZALDAVAN.DataAccess
{
    public class AppSettingDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<AppSetting> GetAll()
        {
            return cnn.Query<AppSetting>("select * from AppSetting ").ToList();
        }

        public void Update(List<AppSetting> appSettings)
        {
            var transaction = cnn.BeginTransaction();
            try
            {
                foreach (AppSetting setting in appSettings)
                {
                    // Rows are matched by Name, so only settings already in the table change; a
                    // name not found updates nothing and adds no row. A failure rolls back the
                    // whole list and is rethrown.
                    cnn.Execute("Update  AppSetting  set Name=@Name,Value=@Value where Name=@Name ", setting);
                }
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw;
            }
        }
    }
}
