/*
 * Exercises the web client calls against a shared device farm fixture. Signing in yields a
 * redirect, and fetching that redirect page sets the session cookies. Those cookies then gate the
 * config and upload calls, while a fixed token gates the device list. Refused or unknown calls are
 * expected to come back null or unsuccessful, except an upload with no cookies, which throws. The
 * last tests build a socket manager over the listed devices and check that the first device
 * streams its display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RestSharp;
using Xunit;
using ZALDAVAN.DTO.Device;
using ZALDAVAN.SocketService;
using ZALDAVAN.WebService;

namespace ZALDAVAN.Tests
{
    /// <summary>
    /// xUnit creates one fixture instance for the whole class, so every test here signs in against
    /// the same farm and sees the same device list.
    /// </summary>
    public class WebTests : IClassFixture<DeviceFarmFixture>
    {
        private readonly DeviceFarmFixture farm;

        public WebTests(DeviceFarmFixture farm)
        {
            this.farm = farm;
        }

        /// <summary>
        /// Signs in in two steps: it fetches the user call's "redirect" path and returns the
        /// cookies that page sets, in the order the server set them.
        /// </summary>
        private List<RestResponseCookie> SignIn()
        {
            return new HttpApi(farm.BaseUrl).GetCall(new UserApi(farm.BaseUrl, "ann", "ann@example.com").GetCall()["redirect"]);
        }

        [Fact]
        public void SignInPostsNameAndEmailAndRefusalGivesNull()
        {
            Dictionary<string, string> reply = new UserApi(farm.BaseUrl, "ann", "ann@example.com").GetCall();
            Assert.Equal("ann ann@example.com", reply["name"] + " " + reply["email"]);
            Assert.StartsWith("auth/mock/", reply["redirect"]);
            // An empty email makes the sign-in call return null instead of a reply.
            Assert.Null(new UserApi(farm.BaseUrl, "ann", "").GetCall());
        }

        [Fact]
        public void SessionPageSetsTheCookiesXsrfFirstAndAnUnknownPageGivesNull()
        {
            Assert.Equal(new[] { "XSRF-TOKEN", "ssid" }, SignIn().Select(c => c.Name));
            Assert.Null(new HttpApi(farm.BaseUrl).GetCall("auth/mock/unknown"));
        }

        [Fact]
        public void WebConfigNeedsTheSessionCookies()
        {
            Assert.NotNull(new WebConfigApi(farm.BaseUrl, SignIn()).GetCall());
            Assert.Null(new WebConfigApi(farm.BaseUrl, new List<RestResponseCookie>()).GetCall());
        }

        [Fact]
        public void UploadSendsTheFileWithTheXsrfHeader()
        {
            string image = Path.Combine(Path.GetTempPath(), "zaldavan-upload.png");
            File.WriteAllBytes(image, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
            List<RestResponseCookie> cookies = SignIn();
            var stored = new FileApi(farm.BaseUrl, image, cookies).GetCall();
            Assert.True(stored.success);
            // The written file is 7 bytes long, and the stored info must report that size after
            // the file name.
            Assert.EndsWith("zaldavan-upload.png (7 bytes)", stored.info);
            // Once reversed, the list has ssid first, and the upload is expected to fail. With no
            // cookies at all it must throw an ArgumentException. So the upload depends on the XSRF
            // cookie coming first.
            cookies.Reverse();
            Assert.False(new FileApi(farm.BaseUrl, image, cookies).GetCall().success);
            Assert.ThrowsAny<ArgumentException>(() => new FileApi(farm.BaseUrl, image, new List<RestResponseCookie>()).GetCall());
        }

        [Fact]
        public void DeviceListNeedsTheToken()
        {
            Devices list = new DevicesApi(farm.BaseUrl, DeviceFarmFixture.Token).GetCall();
            Assert.True(list.success);
            Assert.Equal(new[] { "emulator-5554", "emulator-5556", "emulator-5558" }, list.devices.Select(d => d.Serial));
            // A wrong token may give either null or an unsuccessful list, and both count as a
            // refusal here.
            Assert.False(new DevicesApi(farm.BaseUrl, "wrong").GetCall()?.success ?? false);
        }

        [Fact]
        public void SocketServiceBuildsOverTheListedDevices()
        {
            Assert.NotNull(new WebSocketManager(new DevicesApi(farm.BaseUrl, DeviceFarmFixture.Token).GetCall().devices));
        }

        [Fact]
        public void AListedDeviceStreamsItsDisplayAtATenthOfItsSize()
        {
            Devices list = new DevicesApi(farm.BaseUrl, DeviceFarmFixture.Token).GetCall();
            Assert.Equal("已连接", list.devices[0].RunStatus);
            Assert.Equal("断开", list.devices[2].RunStatus);
            // Streaming starts after the list is fetched, so the test polls the fixture log up to
            // 100 times at 100 ms, about 10 seconds, for the display to come on.
            for (int i = 0; i < 100 && !farm.Log().Contains("display emulator-5554: on"); i++) Thread.Sleep(100);
            Assert.Contains("display emulator-5554: size 108x228", farm.Log());
            Assert.Contains("display emulator-5554: on", farm.Log());
            var socket = list.devices[0].DisplayWebSocket;
            // Merging data that carries the same display must keep the existing display socket
            // rather than replace it.
            list.devices[0].Merge(new DeviceData { present = true, ready = true, display = list.devices[0].display });
            Assert.Same(socket, list.devices[0].DisplayWebSocket);
        }
    }
}
