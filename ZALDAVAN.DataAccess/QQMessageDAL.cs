/*
 * Reads and writes the QQMessage table through the one shared SQLite connection. Dapper maps rows
 * onto QQMessage objects and binds each @-parameter from the property of the same name. Callers
 * add messages with Insert, take the newest by UpdateTime with GetFirst, and remove messages by
 * row, by ID or all at once.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.DataAccess.DataBase.SQLite;
using ZALDAVAN.Entity;

namespace ZALDAVAN.DataAccess
{
    public class QQMessageDAL
    {

        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public List<QQMessage> GetAll()
        {
            return cnn.Query<QQMessage>("select * from QQMessage ").ToList();
        }

        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(QQMessage qqMsg)
        {
            cnn.Execute("Insert into QQMessage(Serial,Message) Values(@Serial,@Message) ", qqMsg);
        }

        /// <summary>
        /// 取第一条数据
        /// </summary>
        public QQMessage GetFirst()
        {
            // limit 0,1 skips no rows and takes one, so the result is the row with the latest
            // UpdateTime; on an empty table FirstOrDefault returns null.
            return cnn.Query<QQMessage>(" Select *  from  QQMessage  Order by UpdateTime desc  limit 0,1 ").FirstOrDefault();
        }

        public void Delete(QQMessage qqMsg)
        {
            cnn.Execute("Delete  from   QQMessage  where ID=@ID", qqMsg);
        }

        public void DeleteByID(int id)
        {
            cnn.Execute("Delete  from   QQMessage  where ID=" + id);
        }

        public void Clear()
        {
            cnn.Execute("Delete  from   QQMessage ");
        }
    }
}
