using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.Service
{
    /// <summary>
    /// The README's start (mono-service, the shipped config) with the console stand-in placed at
    /// ServiceConstants.CyleNoConsolePath as Mono resolves it; the service's log is what the tests read.
    /// Ends the service, then the consoles it started, and takes the stand-in away if it was not there.
    /// </summary>
    public sealed class RunningService : IDisposable
    {
        public const string ConsolePath = "/Sebit/CyleNoConsole/CyleNoConsole.exe";
        private static readonly Regex ConsoleStarted = new Regex(@"Process Started: CyleNoConsole - Process Id: (\d+)");
        private readonly bool consoleWasPlaced = File.Exists(ConsolePath);
        private readonly Process service;
        private readonly string logPath;

        public RunningService()
        {
            // The test process and the service share one emulated registry (test.sh sets MONO_REGISTRY_PATH
            // before the test process starts, so the test process uses it from its first registry call).
            if (!consoleWasPlaced)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConsolePath));
                File.Copy(Path.Combine("CyleNoConsole", "CyleNoConsole.exe"), ConsolePath);
                Process.Start("chmod", "755 " + ConsolePath).WaitForExit();
            }
            Directory.CreateDirectory("/SEBIT/CyleNoMaintenanceService/config");
            File.Copy("config.json", "/SEBIT/CyleNoMaintenanceService/config/config.json", true);
            var workDir = Path.Combine(HostedService.TempRoot, "watchdog-run");
            if (Directory.Exists(workDir))
                Directory.Delete(workDir, true);
            Directory.CreateDirectory(workDir);
            logPath = Path.Combine(workDir, "QUANETO", "Log", "cylenoService.log");
            var startInfo = new ProcessStartInfo("mono-service", "--debug -l:" + Path.Combine(workDir, "service.lock") + " -d:" + workDir + " " + Path.GetFullPath("CyleNoMaintenanceService.exe")) { UseShellExecute = false };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            startInfo.EnvironmentVariables["MONO_REGISTRY_PATH"] = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            service = Process.Start(startInfo);
            WaitForLog(log => log.Contains("Console watch thread started.") && log.Contains("Logged In User Sid"), 0);
        }

        public string Log
        {
            get
            {
                using (var stream = new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>The ids of the consoles the service started, in order.</summary>
        public List<int> ConsolesStarted()
        {
            return ConsoleStarted.Matches(Log).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
        }

        /// <summary>Waits (at most 20 s) until the log written after offset passes the check; returns that part.</summary>
        public string WaitForLog(Func<string, bool> check, int offset)
        {
            for (var waited = 0; ; waited += 200)
            {
                var log = File.Exists(logPath) ? Log : string.Empty;
                var part = log.Length > offset ? log.Substring(offset) : string.Empty;
                if (check(part))
                    return part;
                Assert.False(waited > 20000 || service.HasExited, "not in the service log in time:\n" + log);
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            if (!service.HasExited)
                service.Kill();
            service.WaitForExit(5000);
            foreach (var id in File.Exists(logPath) ? ConsolesStarted() : new List<int>())
            {
                try
                {
                    using (var console = Process.GetProcessById(id))
                    {
                        console.Kill();
                        console.WaitForExit(2000);
                    }
                }
                catch (Exception)
                {
                    // Already ended.
                }
            }
            if (!consoleWasPlaced)
                File.Delete(ConsolePath);
        }
    }

    /// <summary>Console watchdog and session status of the running service.</summary>
    public class WatchdogTests : IClassFixture<RunningService>
    {
        private readonly RunningService service;

        public WatchdogTests(RunningService service)
        {
            this.service = service;
        }

        [Fact]
        public void KilledConsoleIsStartedAgain()
        {
            Assert.NotEmpty(service.ConsolesStarted());
            var first = service.ConsolesStarted().Last();
            var offset = service.Log.Length;
            using (var console = Process.GetProcessById(first))
            {
                Assert.Equal("CyleNoConsole", console.ProcessName);
                console.Kill();
            }

            // The back-off (L1, 5 s from the last start) runs before the new start.
            service.WaitForLog(log => log.Contains("Process Started: CyleNoConsole"), offset);
            var second = service.ConsolesStarted().Last();
            Assert.NotEqual(first, second);
            using (var console = Process.GetProcessById(second))
                Assert.Equal("CyleNoConsole", console.ProcessName);
        }

        [Fact]
        public void SessionStatusFollowsIsActiveSession()
        {
            var key = SystemChecker.GetLoggedinUserSid() + @"\SOFTWARE\Quaneto";
            string stored;
            using (var quaneto = Registry.Users.CreateSubKey(key))
                stored = quaneto.GetValue("IsActiveSession") as string;
            // Each write is a change: the value left by an earlier run decides the order.
            foreach (var value in stored == "True" ? new[] { "False", "True" } : new[] { "True", "False" })
            {
                var offset = service.Log.Length;
                using (var quaneto = Registry.Users.CreateSubKey(key))
                    quaneto.SetValue("IsActiveSession", value);
                service.WaitForLog(log => log.Contains("Session status changed to " + (value == "True" ? "Running" : "Closed")), offset);
            }
        }
    }

    /// <summary>A console already running when the service starts: the service set no start dates for it.</summary>
    public class WatchdogOfRunningConsoleTests
    {
        [Fact]
        public void ConsoleRunningBeforeTheServiceIsStartedAgainWhenKilled()
        {
            using (var console = Process.Start(Path.Combine("CyleNoConsole", "CyleNoConsole.exe")))
            using (var service = new RunningService())
            {
                Assert.Empty(service.ConsolesStarted());
                var offset = service.Log.Length;
                console.Kill();

                service.WaitForLog(log => log.Contains("Process Started: CyleNoConsole"), offset);
            }
        }
    }
}
