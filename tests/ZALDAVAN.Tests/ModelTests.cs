/*
 * Tests AppConfig's typed settings and the property-change events of Device and Account. The class
 * joins the Database collection, so it never runs alongside DataAccessTests, which also assigns
 * the shared AppConfig instance.
 */
using System.Collections.Generic;
using Xunit;
using ZALDAVAN.Config;
using ZALDAVAN.DTO.Device;
using ZALDAVAN.Model;

namespace ZALDAVAN.Tests
{
    [Collection("Database")]
    public class ModelTests
    {
        private static Dictionary<string, string> Settings(string isDebug)
        {
            // The dictionary holds all six names that AppConfig reads, with isDebug supplied by
            // the caller so the parse can be tested.
            return new Dictionary<string, string> { { "WxLocation", "wx" }, { "XpLocation", "xp" }, { "XpModuleLocation", "xpm" }, { "InputType", "input" }, { "isDebug", isDebug }, { "QQMsgSendInterval", "250" } };
        }

        [Fact]
        public void SettingsFillTheTypedPropertiesAndBadOnesThrow()
        {
            AppConfig config = AppConfig.GetInstance();
            // Upper-case TRUE is accepted and reads back as True.
            config.appSettingDic = Settings("TRUE");
            Assert.Equal("wx xp xpm input True 250", string.Join(" ", config.WeiXinLocation, config.XposedLocation, config.XposedModuleLocation, config.InputType, config.isDebug, config.QQMsgSendInterval));
            // A value such as "yes" makes the assignment throw a FormatException.
            Assert.Throws<System.FormatException>(() => config.appSettingDic = Settings("yes"));
            var missing = Settings("false");
            missing.Remove("QQMsgSendInterval");
            // Any missing name makes the assignment throw, so the dictionary must hold all six.
            Assert.Throws<KeyNotFoundException>(() => config.appSettingDic = missing);
        }

        [Fact]
        public void MergeReplacesSetFieldsAndKeepsTheRest()
        {
            var device = new Device();
            device.Merge(new DeviceData { serial = "s1", model = "Pixel", channel = "c1", battery = new Battery { level = 40 } });
            Assert.Equal("Pixel", device.Product);
            // The second merge keeps serial, model and channel from the first merge, and it
            // replaces the battery. Once name is set, Product shows it (Desk) instead of the model
            // (Pixel).
            device.Merge(new DeviceData { name = "Desk", battery = new Battery { level = 90 }, display = new Display { width = 1080, height = 1920 } });
            Assert.Equal("s1 Pixel c1 90 Desk", string.Join(" ", device.Serial, device.model, device.channel, device.battery.level, device.Product));
            // RealRatio is width over height: 1080 / 1920 = 0.5625. A device with no display gives
            // 0.
            Assert.Equal(0.5625f, device.RealRatio);
            Assert.Equal(0f, new Device().RealRatio);
        }

        [Fact]
        public void RunStatusStaysDisconnectedUntilPresentReadyAndADisplayUrl()
        {
            var device = new Device();
            var changed = new List<string>();
            device.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            device.Merge(new DeviceData { present = true, ready = true, model = "Pixel", display = new Display { width = 1080, height = 1920 } });
            // Without a display URL the status stays at the disconnected text and no socket is
            // opened.
            Assert.Equal("断开", device.RunStatus);
            Assert.Null(device.DisplayWebSocket);
            // Only RunStatus and then Product raise events, in that order, even though present,
            // ready and display are set too.
            Assert.Equal(new[] { "RunStatus", "Product" }, changed);
        }

        [Fact]
        public void AccountRaisesChangesForAccountAndOperResult()
        {
            var account = new Account();
            var changed = new List<string>();
            account.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            account.serial = "s1";
            account.account = "user";
            account.operResult = "done";
            // Setting serial raises no event; only account and operResult do.
            Assert.Equal(new[] { "account", "operResult" }, changed);
        }
    }
}
