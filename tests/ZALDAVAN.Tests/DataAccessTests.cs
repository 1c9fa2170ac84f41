/*
 * Tests the DAL classes against the database that DatabaseFixture lays, covering settings,
 * phrases, post material and its groups, device groups and their members, friend categories,
 * friends, the QQ message queue and servers. All tests share one database through the Database
 * collection, so xUnit never runs them in parallel and rows from one test stay visible to the
 * next. For that reason most assertions filter by names or serials unique to their own test, and
 * tests that change seeded rows put them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZALDAVAN.Config;
using ZALDAVAN.DataAccess;
using ZALDAVAN.Entity;

namespace ZALDAVAN.Tests
{
    [Collection("Database")]
    public class DataAccessTests
    {
        [Fact]
        public void SeededSettingsFillAppConfig()
        {
            var rows = new AppSettingDAL().GetAll();
            // The schema seeds six settings rows. Because Update never inserts, the count stays
            // six across the tests.
            Assert.Equal(6, rows.Count);
            AppConfig config = AppConfig.GetInstance();
            config.appSettingDic = rows.ToDictionary(s => s.Name, s => s.Value);
            // The seeded values give adb as InputType, false as isDebug and a positive
            // QQMsgSendInterval.
            Assert.Equal("adb", config.InputType);
            Assert.False(config.isDebug);
            Assert.True(config.QQMsgSendInterval > 0);
        }

        [Fact]
        public void SettingsUpdateChangesNamedRowsAndLeavesUnknownNamesOut()
        {
            var dal = new AppSettingDAL();
            // NoSuchKey matches no row and is dropped, so the count below stays six.
            dal.Update(new List<AppSetting> { new AppSetting { Name = "InputType", Value = "input" }, new AppSetting { Name = "NoSuchKey", Value = "x" } });
            var rows = dal.GetAll();
            Assert.Equal(6, rows.Count);
            Assert.Equal("input", rows.Single(s => s.Name == "InputType").Value);
            // Rows not named in the update keep their values.
            Assert.Equal("false", rows.Single(s => s.Name == "isDebug").Value);
            // The seeded value is restored because SeededSettingsFillAppConfig, which may run
            // later on the same database, expects adb.
            dal.Update(new List<AppSetting> { new AppSetting { Name = "InputType", Value = "adb" } });
        }

        [Fact]
        public void PhrasesAreAddedFoundMovedAndDeleted()
        {
            var dal = new CommonWordDAL();
            dal.Insert(new CommonWord { Category = "Greeting", Content = "Hello" });
            CommonWord hello = dal.GetByContent("Hello", "Greeting");
            // With the wrong category the same text is not found, so GetByContent matches on both
            // columns.
            Assert.Null(dal.GetByContent("Hello", "Farewell"));
            hello.Content = "Hi";
            dal.Update(hello);
            // GetById takes the whole entity and uses its ID.
            Assert.Equal("Hi", dal.GetById(hello).Content);
            hello.Category = "Casual";
            // UpdateCategory moves each listed phrase to the Category its object now holds.
            dal.UpdateCategory(new List<CommonWord> { hello });
            // GetByGategory returns one phrase of the category, or null when the category is
            // empty.
            Assert.Equal("Hi", dal.GetByGategory("Casual").Content);
            dal.DeleteById(hello);
            Assert.Null(dal.GetById(hello));
        }

        [Fact]
        public void PhraseCategoriesRenameMergeAndDeleteWithTheirRows()
        {
            var dal = new CommonWordDAL();
            dal.InsertCategory(new CommonWord { Category = "Thanks", Content = "Thank you" });
            dal.Insert(new CommonWord { Category = "Gratitude", Content = "Much obliged" });
            // Renaming Thanks into the existing Gratitude merges both categories' rows under
            // Gratitude.
            dal.UpdateGroup("Thanks", "Gratitude");
            Assert.Equal(new[] { "Much obliged", "Thank you" }, dal.GetAll().Where(w => w.Category == "Gratitude").Select(w => w.Content).OrderBy(c => c));
            Assert.Null(dal.GetByGategory("Thanks"));
            // DeleteGroup removes every phrase of the category.
            dal.DeleteGroup("Gratitude");
            Assert.DoesNotContain(dal.GetAll(), w => w.Category == "Gratitude");
        }

        [Fact]
        public void MaterialGroupsKeepTheirMaterialAndDeletingAGroupDeletesIt()
        {
            var dal = new CommonWordDAL();
            dal.AddCircleGroup(new CircleSourceGroup { GroupName = "Summer" });
            dal.AddCircleGroup(new CircleSourceGroup { GroupName = "Winter" });
            // UpdateCircleGroup renames by the old name, and the ID stays the same.
            dal.UpdateCircleGroup("Winter", "Snow");
            int summer = dal.GetCircleGroupByName("Summer").ID, snow = dal.GetCircleGroupByName("Snow").ID;
            dal.AddCircleSource(new CircleSource { Content = "Beach", TYPE = 1, PATH = "beach.png", GroupID = summer });
            dal.AddCircleSource(new CircleSource { Content = "Skis", TYPE = 1, PATH = "skis.png", GroupID = snow });
            // Single also asserts that Summer holds exactly one material row.
            CircleSource beach = dal.getCircleSourceByGroupID(summer).Single();
            beach.Content = "Sea";
            dal.UpdateCircleSource(beach);
            // Group ID 0 returns all material, so the result is filtered to this test's two
            // groups.
            Assert.Equal(new[] { "Sea", "Skis" }, dal.getCircleSourceByGroupID(0).Where(c => c.GroupID == summer || c.GroupID == snow).Select(c => c.Content).OrderBy(c => c));
            dal.DeleteCircleGroup("Snow");
            // Deleting Snow removes the group and, as the next assertion shows, its material too.
            Assert.Null(dal.GetCircleGroupByName("Snow"));
            Assert.Empty(dal.getCircleSourceByGroupID(snow));
            // DeleteCircleSource takes a list and removes each row by the entity passed.
            dal.DeleteCircleSource(new List<CircleSource> { beach });
            Assert.Empty(dal.getCircleSourceByGroupID(summer));
        }

        [Fact]
        public void DeviceGroupsAreAddedRenamedFoundAndDeleted()
        {
            var dal = new DeviceGroupDAL();
            // Insert returns the new group's ID.
            int id = dal.Insert(new DeviceGroup { Name = "Rack 1" });
            dal.UpdateName(new DeviceGroup { ID = id, Name = "Rack 2" });
            Assert.Equal(id, dal.FindByName("Rack 2"));
            Assert.Contains(dal.GetAll(), g => g.ID == id && g.Name == "Rack 2");
            dal.DeleteById(new DeviceGroup { ID = id });
            // FindByName gives 0, not an exception, when no group has the name.
            Assert.Equal(0, dal.FindByName("Rack 2"));
        }

        [Fact]
        public void AGroupMemberAddedAgainMovesToTheNewGroup()
        {
            var dal = new DeviceDetailDAL();
            dal.Insert(new List<DeviceDetail> { new DeviceDetail { GroupID = 901, Serial = "member-1" }, new DeviceDetail { GroupID = 901, Serial = "member-2" } });
            // member-2 already sits in 901. Inserting it under 902 moves it, so the sorted list
            // reads "901 member-1", "902 member-2".
            dal.Insert(new List<DeviceDetail> { new DeviceDetail { GroupID = 902, Serial = "member-2" } });
            Assert.Equal(new[] { "901 member-1", "902 member-2" }, dal.GetAll().Where(d => d.Serial.StartsWith("member-")).Select(d => d.GroupID + " " + d.Serial).OrderBy(s => s));
            // DeleteByGroupID removes every member of group 901.
            dal.DeleteByGroupID(901);
            Assert.DoesNotContain(dal.GetAll(), d => d.Serial == "member-1");
        }

        [Fact]
        public void FriendCategoriesAreReadFromTheirTableAndCountedPerSerialAndName()
        {
            // A device group row is added first to show that GetAll reads only the friend-category
            // table.
            new DeviceGroupDAL().Insert(new DeviceGroup { Name = "Not a category" });
            var dal = new FriendCategoryDAL();
            int id = dal.Insert(new FriendCategory { Serial = "phone-a", Name = "Clients" });
            dal.Insert(new FriendCategory { Serial = "phone-a", Name = "Zoo" });
            dal.Insert(new FriendCategory { Serial = "phone-b", Name = "Clients" });
            dal.AddCount("phone-a", "Clients");
            // Two calls on phone-a/Clients give that category a count of 2, while phone-b/Clients,
            // with the same name on another serial, stays at 0.
            dal.AddCount("phone-a", "Clients");
            var all = dal.GetAll();
            Assert.DoesNotContain(all, c => c.Name == "Not a category");
            Assert.Equal(2, all.Single(c => c.ID == id).Count);
            Assert.Equal(0, all.Single(c => c.Serial == "phone-b").Count);
            // For phone-a the last category is Zoo; phone-b has only Clients, so that one is
            // returned.
            Assert.Equal("Zoo", dal.GetLastBySerial("phone-a").Name);
            Assert.Equal("Clients", dal.GetLastBySerial("phone-b").Name);
            // GetLast, which takes no serial, agrees with the final row of GetAll.
            Assert.Equal(all.Last().Name, dal.GetLast().Name);
        }

        [Fact]
        public void FriendsComeBackOrderedBySerial()
        {
            var dal = new FriendsDAL();
            dal.Insert(new Friends { FCID = 1, Serial = "friend-z", NickName = "Zed" });
            // Ann is inserted after Zed, so insertion order alone would list Zed first.
            dal.Insert(new Friends { FCID = 1, Serial = "friend-a", NickName = "Ann" });
            Assert.Equal(new[] { "Ann", "Zed" }, dal.GetAll().Where(f => f.Serial.StartsWith("friend-")).Select(f => f.NickName));
        }

        [Fact]
        public void QQMessagesQueueNewestFirstAndAreRemoved()
        {
            var dal = new QQMessageDAL();
            // The table is emptied first because other tests or earlier runs may have left
            // messages, and GetFirst on an empty queue gives null.
            dal.Clear();
            Assert.Null(dal.GetFirst());
            foreach (string text in new[] { "one", "two", "three" })
            {
                dal.Insert(new QQMessage { Serial = "qq", Message = text });
                // The pause keeps the inserts apart in time, which makes the newest-first order
                // definite.
                Thread.Sleep(20);
            }
            QQMessage newest = dal.GetFirst();
            Assert.Equal("three", newest.Message);
            dal.Delete(newest);
            // Delete takes the entity and DeleteByID takes a bare ID. After removing three and
            // then two, only one is left.
            dal.DeleteByID(dal.GetFirst().ID);
            Assert.Equal("one", dal.GetAll().Single().Message);
            dal.Clear();
            Assert.Empty(dal.GetAll());
        }

        [Fact]
        public void ServersAreKeptOnePerAddressAndShownWhenEnabled()
        {
            var dal = new ServerDAL();
            dal.Insert(new Server { Name = "Old", Address = "http://127.0.0.1:9001/", Token = "t" });
            // The same address replaces the Old row, so GetByAddress finds One.
            dal.Insert(new Server { Name = "One", Address = "http://127.0.0.1:9001/", Token = "t" });
            dal.Insert(new Server { Name = "Two", Address = "http://127.0.0.1:9002/", Token = "t" });
            Server one = dal.GetByAddress(new Server { Address = "http://127.0.0.1:9001/" });
            Assert.Equal("One", one.Name);
            // The filter keeps only this test's addresses and sorts them, so rows from other tests
            // do not matter.
            Func<string> listed = () => string.Join(",", dal.GetAll().Where(s => s.Address.StartsWith("http://127.0.0.1:900")).Select(s => s.Name).OrderBy(n => n));
            Assert.Equal("One,Two", listed());
            one.Enabled = "false";
            // A disabled server drops out of GetAll.
            dal.Enabled(one);
            Assert.Equal("Two", listed());
            // After Update the server is listed again, although one.Enabled is still "false".
            dal.Update(one);
            Assert.Equal("One,Two", listed());
            // EnabledAll switches every server off, and then on again two lines below.
            dal.EnabledAll(false);
            Assert.Equal("", listed());
            dal.EnabledAll(true);
            Assert.Equal("One,Two", listed());
            dal.DeleteById(one);
            // After DeleteById no row has the address, so GetByAddress gives null.
            Assert.Null(dal.GetByAddress(one));
        }
    }
}
