using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ZALDAVAN.Tests
{
    /// <summary>
    /// Starts the built stand-in server (stubs/DeviceFarm) on a free loopback port, keeps its log,
    /// and stops it after the tests.
    /// </summary>
    public class DeviceFarmFixture : IDisposable
    {
        public const string Token = "test-token";
        public string BaseUrl { get; }
        private readonly Process server;
        private readonly StringBuilder log = new StringBuilder();

        public DeviceFarmFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "ZALDAVAN.sln"))) root = root.Parent;
            // If several configurations were built, the most recently written DeviceFarm.dll is
            // used.
            string dll = new DirectoryInfo(Path.Combine(root.FullName, "stubs", "DeviceFarm", "bin")).GetFiles("DeviceFarm.dll", SearchOption.AllDirectories).OrderBy(f => f.LastWriteTime).Last().FullName;
            // Binding port 0 lets the operating system pick a free loopback port, which is
            // released so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // The command-line settings override appsettings.json, so the server accepts exactly
            // the Token constant.
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --Port " + port + " --Token " + Token) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output lines arrive on another thread, so both writing and reading go through the
            // lock.
            server.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            // The loop waits up to 300 × 100 ms = 30 s for the host's "Now listening" line, or
            // until the process exits. On timeout the constructor returns anyway.
            for (int i = 0; i < 300 && !Log().Contains("Now listening") && !server.HasExited; i++) Thread.Sleep(100);
        }

        public string Log()
        {
            lock (log) return log.ToString();
        }

        public void Dispose()
        {
            // Kill stops the server at the end of the test run.
            server.Kill();
        }
    }
}
