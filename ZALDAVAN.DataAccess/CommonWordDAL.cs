/*
 * Stores reusable phrases in CommonWord, where each row holds one Content under a Category text,
 * and also manages social-post material in CircleSourceGroup and CircleSource, all over the shared
 * SQLite connection. A phrase category has no row of its own, so renaming or deleting one rewrites
 * or deletes every row carrying that Category. Material groups are rows with their own ID, and
 * each CircleSource row points to one through GroupID.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using ZALDAVAN.DataAccess.DataBase.SQLite;
using ZALDAVAN.Entity;
using System;

namespace ZALDAVAN.DataAccess
{
    public class CommonWordDAL
    {
        private SQLiteConnection cnn = SqLiteBaseRepository.GetInstance().SimpleDbConnection();

        public void Update(CommonWord commonWord)
        {
            cnn.Execute("Update  CommonWord  set Category=@Category,Content=@Content  where ID=@ID ", commonWord);
        }


        public void DeleteGroup(string groupName)
        {
            // Deletes every row whose Category matches, so the category and all its phrases go at
            // once; an unknown name deletes nothing.
            cnn.Execute("delete from CommonWord  where Category=@Category", new { Category = groupName });
        }


        /// <summary>
        /// 插入分类
        /// </summary>
        public void InsertCategory(CommonWord commonWord)
        {
            // Runs the same statement as Insert: a category comes into being by writing a row with
            // that Category and whatever Content the caller supplies.
            cnn.Execute("INSERT INTO  CommonWord  ( Category, Content) VALUES  ( @Category, @Content  )", commonWord);
        }

        public void UpdateGroup(string groupValue,string newCategory)
        {
            // Renames a category by rewriting Category on all of its rows; if newCategory already
            // exists, the two categories merge into one.
            cnn.Execute("Update  CommonWord  set Category=@NewCategory where Category= @Category", new { NewCategory = newCategory, Category = groupValue });
        }

        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(CommonWord commonWord)
        {
            cnn.Execute("INSERT INTO  CommonWord  ( Category, Content) VALUES  ( @Category, @Content  )", commonWord);
        }

        /// <summary>
        /// 按ID删除
        /// </summary>
        public void DeleteById(CommonWord commonWord)
        {
            cnn.Execute("delete from   CommonWord  where ID=@ID ", commonWord);
        }
        /// <summary>
        /// 改类别
        /// </summary>
        public void UpdateCategory(List<CommonWord> commWords)
        {
            var transaction = cnn.BeginTransaction();
            try
            {
                foreach (var word in commWords)
                {
                    // Each row takes the Category set on its own object, so one call can move
                    // phrases into different categories; any failure rolls back the whole list and
                    // is rethrown.
                    cnn.Execute("Update  CommonWord  set Category=@Category  where ID=@ID ", word);
                }
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw;
            }
        }

        public CommonWord GetById(CommonWord commonWord)
        {
            return cnn.Query<CommonWord>("select * from CommonWord where ID=@ID ", commonWord).FirstOrDefault();
        }

        public List<CommonWord> GetAll()
        {
            return cnn.Query<CommonWord>("select * from CommonWord ").ToList();
        }

        public CommonWord GetByGategory(string category)
        {
            // Returns the first row SQLite gives for the category, with no ordering, or null when
            // no row has it.
            return cnn.Query<CommonWord>("select * from CommonWord where Category=@Category", new { Category = category }).FirstOrDefault();
        }

        public CommonWord GetByContent(string content, string category)
        {
            // Matches on both Content and Category, so identical text in another category does not
            // count; null means this pair is not stored.
            return cnn.Query<CommonWord>("select * from CommonWord where Content=@Content and Category=@Category", new { Content = content, Category = category }).FirstOrDefault();
        }

       
        public List<CircleSourceGroup> getCircleGroup()
        {
            return cnn.Query<CircleSourceGroup>("select * from CircleSourceGroup ").ToList();
        }

        public List<CircleSource> getCircleSourceByGroupID(int groupId)
        {
            List<CircleSource> list=null;
            // A groupId of 0 returns every CircleSource row across all groups; any other value
            // filters on GroupID.
            if (groupId == 0)
            {
                 list = cnn.Query<CircleSource>("select * from CircleSource ").ToList();
            }
            else
            {
                 list = cnn.Query<CircleSource>("select * from CircleSource where GroupID ='"+ groupId + "'").ToList();
            }
            return list;
        }

        public void AddCircleGroup(CircleSourceGroup circleSourceGroup)
        {
            cnn.Execute("INSERT INTO  CircleSourceGroup  ( GroupName) VALUES  ( @GroupName)", circleSourceGroup);
        }

        public void UpdateCircleGroup(string oldName,string newName)
        {
            cnn.Execute("Update  CircleSourceGroup  set GroupName=@NewName where GroupName= @OldName", new { NewName = newName, OldName = oldName });
        }

        public void DeleteCircleGroup(string groupName)
        {
            // Material rows are deleted before their group, because the subquery finds the group
            // ID by name and would match nothing once the group row is gone.
            cnn.Execute("delete from CircleSource where GroupID  = (select id from CircleSourceGroup where GroupName=@GroupName)", new { GroupName = groupName });
            cnn.Execute("delete from CircleSourceGroup  where GroupName=@GroupName", new { GroupName = groupName });
        }

        public CircleSourceGroup GetCircleGroupByName(string groupName)
        {
            return cnn.Query<CircleSourceGroup>("select * from CircleSourceGroup where GroupName=@GroupName", new { GroupName = groupName }).FirstOrDefault();
        }

        public void AddCircleSource(CircleSource circleSource)
        {
            cnn.Execute("INSERT INTO  CircleSource  ( Content,TYPE,EditTime,PATH,GroupID) VALUES  ( @Content,@TYPE,@EditTime,@PATH,@GroupID)", circleSource);
        }

        public void DeleteCircleSource(List<CircleSource> list)
        {
            var transaction = cnn.BeginTransaction();
            try
            {
                foreach (var circle in list)
                {
                    cnn.Execute("delete from CircleSource  where ID=@ID ", circle);
                }
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw;
            }
        }

        public void UpdateCircleSource(CircleSource circle)
        {
            // TYPE and GroupID are left as they are, so an edit cannot move material to another
            // group.
            cnn.Execute("Update  CircleSource  set Content=@Content,EditTime=@EditTime,PATH =@PATH  where ID=@ID ", circle);
        }
    }
}
