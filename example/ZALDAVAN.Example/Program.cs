/*
 * Does the host program's part: lays the database, then runs every job of the six libraries once
 * through their own classes and prints one line of what came back for each.
 * Arguments: [base URL of the device-farm server] [its bearer token].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Dapper;
using ZALDAVAN.Config;
using ZALDAVAN.DataAccess;
using ZALDAVAN.DataAccess.DataBase.SQLite;
using ZALDAVAN.DTO.Device;
using ZALDAVAN.Entity;
using ZALDAVAN.SocketService;
using ZALDAVAN.WebService;

namespace ZALDAVAN.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // When no arguments are given, the example targets a server on the loopback port 7100
            // and uses a fixed token, which that server's device list must accept.
            string baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:7100/";
            string token = args.Length > 1 ? args[1] : "devicefarm-token";

            // The database lies in a working directory of the example's own, laid before the first DAL.
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GCConfig.sql"));
            // A new GUID-named folder under the temp path becomes the working directory, so
            // separate runs never share one folder or its database.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zaldavan-example-" + Guid.NewGuid().ToString("N"))).FullName;
            // GCConfig.sql is copied next to the binaries, and Dapper's Execute runs it as one
            // batch over the shared connection, which creates the tables and the seed rows that
            // the DALs below read.
            SqLiteBaseRepository.GetInstance().SimpleDbConnection().Execute(schema);
            Console.WriteLine("database: " + SqLiteBaseRepository.DbFile);

            var settings = new AppSettingDAL();
            AppConfig config = AppConfig.GetInstance();
            // Assigning the dictionary fills AppConfig's typed properties. ModelTests shows that
            // this assignment throws on a missing name or an unparsable isDebug, and ToDictionary
            // throws on a duplicate Name.
            config.appSettingDic = settings.GetAll().ToDictionary(s => s.Name, s => s.Value);
            Console.WriteLine("settings: WeiXinLocation=" + config.WeiXinLocation + " XposedLocation=" + config.XposedLocation + " XposedModuleLocation=" + config.XposedModuleLocation
                + " InputType=" + config.InputType + " isDebug=" + config.isDebug + " QQMsgSendInterval=" + config.QQMsgSendInterval);
            // Update changes only rows whose Name already exists and never adds one, as the tests
            // show, so the printout still lists the six seeded names.
            settings.Update(new List<AppSetting> { new AppSetting { Name = "QQMsgSendInterval", Value = "3000" } });
            Console.WriteLine("stored settings: " + string.Join(", ", settings.GetAll().Select(s => s.Name + "=" + s.Value)));

            var words = new CommonWordDAL();
            words.InsertCategory(new CommonWord { Category = "Greeting", Content = "Hello" });
            words.Insert(new CommonWord { Category = "Greeting", Content = "Good morning" });
            words.Insert(new CommonWord { Category = "Thanks", Content = "Thank you" });
            // Every phrase of Thanks moves into Gratitude, so the printout shows Gratitude/Thank
            // you and no Thanks category.
            words.UpdateGroup("Thanks", "Gratitude");
            // GetByContent matches both the text and the category, and it gives null when the
            // category differs. After this line the phrases left are Greeting/Good morning and
            // Gratitude/Thank you.
            words.DeleteById(words.GetByContent("Hello", "Greeting"));
            Console.WriteLine("phrases: " + string.Join(", ", words.GetAll().Select(w => w.Category + "/" + w.Content)));

            words.AddCircleGroup(new CircleSourceGroup { GroupName = "Spring" });
            words.AddCircleGroup(new CircleSourceGroup { GroupName = "Autumn" });
            // The group's ID is read back by name because each material row needs it as GroupID.
            int spring = words.GetCircleGroupByName("Spring").ID;
            words.AddCircleSource(new CircleSource { Content = "New season", TYPE = 1, EditTime = DateTime.Now.ToString("s"), PATH = "spring.png", GroupID = spring });
            words.AddCircleSource(new CircleSource { Content = "Leaves", TYPE = 1, EditTime = DateTime.Now.ToString("s"), PATH = "autumn.png", GroupID = words.GetCircleGroupByName("Autumn").ID });
            // Deleting a group also deletes its material, as the tests check, so the printout
            // shows only the Spring group and the New season material.
            words.DeleteCircleGroup("Autumn");
            // Group ID 0 returns the material of all groups; the tests filter its result by
            // GroupID, which bears this out.
            Console.WriteLine("post material: groups " + string.Join(", ", words.getCircleGroup().Select(g => g.GroupName)) + "; material " + string.Join(", ", words.getCircleSourceByGroupID(0).Select(c => c.Content)));

            var groups = new DeviceGroupDAL();
            // Insert returns the new row's ID, and the member rows below use it.
            int shelfA = groups.Insert(new DeviceGroup { Name = "Shelf A" });
            int shelfB = groups.Insert(new DeviceGroup { Name = "Shelf B" });
            // UpdateName renames by ID, so shelfB keeps its ID while its name becomes Shelf C, and
            // FindByName returns that ID. FindByName gives 0 when no group has the name.
            groups.UpdateName(new DeviceGroup { ID = shelfB, Name = "Shelf C" });
            Console.WriteLine("device groups: " + string.Join(", ", groups.GetAll().Select(g => g.ID + "=" + g.Name)) + "; FindByName(Shelf C)=" + groups.FindByName("Shelf C"));

            var members = new DeviceDetailDAL();
            members.Insert(new List<DeviceDetail> { new DeviceDetail { GroupID = shelfA, Serial = "emulator-5554" }, new DeviceDetail { GroupID = shelfA, Serial = "emulator-5556" } });
            // Inserting emulator-5556 again under shelfB moves it out of shelfA instead of adding
            // a second row, so it is printed once, in shelfB.
            members.Insert(new List<DeviceDetail> { new DeviceDetail { GroupID = shelfB, Serial = "emulator-5556" } });
            Console.WriteLine("group members: " + string.Join(", ", members.GetAll().Select(m => m.Serial + " in " + m.GroupID)));

            var categories = new FriendCategoryDAL();
            // The returned category ID becomes the FCID of both friends below.
            int colleagues = categories.Insert(new FriendCategory { Serial = "emulator-5554", Name = "Colleagues" });
            categories.Insert(new FriendCategory { Serial = "emulator-5556", Name = "Family" });
            var friends = new FriendsDAL();
            friends.Insert(new Friends { FCID = colleagues, Serial = "emulator-5556", NickName = "Bo" });
            friends.Insert(new Friends { FCID = colleagues, Serial = "emulator-5554", NickName = "Al" });
            // AddCount raises by one the counter of the category that matches both serial and
            // name, so Colleagues prints as 1 and Family keeps 0.
            categories.AddCount("emulator-5554", "Colleagues");
            // emulator-5554 has only the Colleagues category, so the last category of that serial
            // is Colleagues.
            FriendCategory last = categories.GetLastBySerial("emulator-5554");
            Console.WriteLine("friend categories: " + string.Join(", ", categories.GetAll().Select(c => c.Serial + "/" + c.Name + "=" + c.Count)) + "; last of emulator-5554: " + last.Name);
            // GetAll orders friends by serial, so Al on emulator-5554 prints before Bo on
            // emulator-5556.
            Console.WriteLine("friends: " + string.Join(", ", friends.GetAll().Select(f => f.Serial + "/" + f.NickName)));

            var messages = new QQMessageDAL();
            foreach (string text in new[] { "first", "second", "third" })
            {
                messages.Insert(new QQMessage { Serial = "emulator-5554", Message = text });
                // The pause keeps the three inserts apart in time, so GetFirst's newest-first
                // order is fixed.
                Thread.Sleep(20);
            }
            var taken = new List<string>();
            // The loop drains the queue. GetFirst returns the newest message, or null when the
            // queue is empty, and each message is deleted before the next call. The printout
            // therefore reads third, second, first, with 0 left.
            for (QQMessage message = messages.GetFirst(); message != null; message = messages.GetFirst())
            {
                taken.Add(message.Message);
                messages.Delete(message);
            }
            Console.WriteLine("QQ message queue: taken " + string.Join(", ", taken) + "; left " + messages.GetAll().Count);

            var servers = new ServerDAL();
            // ServerDAL keeps one row per Address, and a second insert with the same address
            // replaces the first, as the tests show.
            servers.Insert(new Server { Name = "Farm", Address = baseUrl, Token = token });
            servers.Insert(new Server { Name = "Backup", Address = "http://127.0.0.1:7101/", Token = token });
            // GetByAddress looks only at Address, so the other fields of the probe object can stay
            // empty.
            Server backup = servers.GetByAddress(new Server { Address = "http://127.0.0.1:7101/" });
            backup.Enabled = "false";
            // Enabled stores the flag, and GetAll lists only servers that are not disabled, so
            // enabledBefore is Farm alone. After EnabledAll(true) both servers are listed.
            servers.Enabled(backup);
            string enabledBefore = string.Join(", ", servers.GetAll().Select(s => s.Name));
            servers.EnabledAll(true);
            Console.WriteLine("servers: enabled " + enabledBefore + "; after EnabledAll(true) " + string.Join(", ", servers.GetAll().Select(s => s.Name)));

            // UserApi signs in by name and email. It returns the server's answer as name/value
            // pairs, including the redirect path, or null when the server refuses.
            Dictionary<string, string> signIn = new UserApi(baseUrl, "demo", "demo@example.com").GetCall();
            Console.WriteLine("sign-in: " + (signIn == null ? "refused" : string.Join(", ", signIn.Select(p => p.Key + "=" + p.Value))));
            var cookies = new HttpApi(baseUrl).GetCall(signIn["redirect"]);
            Console.WriteLine("session cookies: " + string.Join(", ", cookies.Select(c => c.Name)));
            Console.WriteLine("web config: " + (new WebConfigApi(baseUrl, cookies).GetCall() == null ? "refused" : "received"));
            string image = Path.Combine(Environment.CurrentDirectory, "pixel.png");
            // The embedded bytes are written to pixel.png so FileApi has a file to upload.
            File.WriteAllBytes(image, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            // FileApi posts the file with the session cookies. The server answers with success and
            // an info text that names the stored file.
            var upload = new FileApi(baseUrl, image, cookies).GetCall();
            Console.WriteLine("image upload: success=" + upload.success + " info=" + upload.info);
            // The device list is authorized by the bearer token, not by the cookies.
            Devices list = new DevicesApi(baseUrl, token).GetCall();
            Console.WriteLine("device list: success=" + list.success + " serials " + string.Join(", ", list.devices.Select(d => d.Serial)));

            foreach (Device device in list.devices)
            {
                // Merge replaces only the fields set in the given DeviceData, so serial and model
                // from the list stay while battery and channel change.
                device.Merge(new DeviceData { battery = new Battery { level = 100, scale = 100 }, channel = "example" });
                Console.WriteLine("device state: " + device.Serial + " Product=" + device.Product + " RealRatio=" + device.RealRatio + " RunStatus=" + device.RunStatus + " battery=" + device.battery.level);
            }
            // Devices open their display sockets themselves, and only when they are present, ready
            // and have a display URL. The pause lets those connections progress before State is
            // printed, and the null filter leaves out devices without a socket.
            Thread.Sleep(2000);
            Console.WriteLine("screen stream: display sockets opened for " + string.Join(", ", list.devices.Where(d => d.DisplayWebSocket != null).Select(d => d.Serial + " (" + d.DisplayWebSocket.State + ")")));

            new WebSocketManager(list.devices);
            Console.WriteLine("socket service: WebSocketManager built over " + list.devices.Count + " devices");
        }
    }
}
