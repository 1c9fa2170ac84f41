using System.Linq;
using Xunit;
using ZALDAVAN.DataAccess;

namespace ZALDAVAN.Tests
{
    [Collection("Database")]
    public class AppSettingTests
    {
        [Fact]
        public void GetAllReturnsTheSeededSettings()
        {
            var names = new AppSettingDAL().GetAll().Select(s => s.Name).ToList();
            Assert.Equal(new[] { "InputType", "QQMsgSendInterval", "WxLocation", "XpLocation", "XpModuleLocation", "isDebug" }, names.OrderBy(n => n, System.StringComparer.Ordinal));
        }
    }
}
