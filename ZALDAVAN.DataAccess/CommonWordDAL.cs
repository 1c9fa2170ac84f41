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
            var dbcxn = cnn.BeginTransaction();
            try
            {
                foreach (var word in commWords)
                {
                    // Each row takes the Category set on its own object, so one call can move
                    // phrases into different categories; any failure rolls back the whole list and
                    // is rethrown.
                    cnn.Execute("Update  CommonWord  set Category=@Category  where ID=@ID ", word);
                }
                dbcxn.Commit();
            }
            catch (Exception e)
            {
                dbcxn.Rollback();
                throw;
            }
        }

        public CommonWord GetById(CommonWord commonWord)
        {
            CommonWord _commonWord = cnn.Query<CommonWord>("select * from CommonWord where ID=@ID ", commonWord).FirstOrDefault();
            return _commonWord;
        }

        public List<CommonWord> GetAll()
        {
            List<CommonWord> list = cnn.Query<CommonWord>("select * from CommonWord ").ToList();
            return list;
        }

        public CommonWord GetByGategory(string gategory)
        {
            // Returns the first row SQLite gives for the category, with no ordering, or null when
            // no row has it.
            CommonWord _commonWord = cnn.Query<CommonWord>("select * from CommonWord where Category=@Category", new { Category = gategory }).FirstOrDefault();
            return _commonWord;
        }

        public CommonWord GetByContent(string content, string gategory)
        {
            // Matches on both Content and Category, so identical text in another category does not
            // count; null means this pair is not stored.
            CommonWord _commonWord = cnn.Query<CommonWord>("select * from CommonWord where Content=@Content and Category=@Category", new { Content = content, Category = gategory }).FirstOrDefault();
            return _commonWord;
        }

       
        public List<CircleSourceGroup> getCircleGroup()
        {
            List<CircleSourceGroup> list = cnn.Query<CircleSourceGroup>("select * from CircleSourceGroup ").ToList();
            return list;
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
            CircleSourceGroup _commonWord = cnn.Query<CircleSourceGroup>("select * from CircleSourceGroup where GroupName=@GroupName", new { GroupName = groupName }).FirstOrDefault();
            return _commonWord;
        }

        public void AddCircleSource(CircleSource circleSource)
        {
            cnn.Execute("INSERT INTO  CircleSource  ( Content,TYPE,EditTime,PATH,GroupID) VALUES  ( @Content,@TYPE,@EditTime,@PATH,@GroupID)", circleSource); ;
        }

        public void DeleteCircleSource(List<CircleSource> list)
        {
            var dbcxn = cnn.BeginTransaction();
            try
            {
                foreach (var circle in list)
                {
                    cnn.Execute("delete from CircleSource  where ID=@ID ", circle);
                }
                dbcxn.Commit();
            }
            catch (Exception e)
            {
                dbcxn.Rollback();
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
