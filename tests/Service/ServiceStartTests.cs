using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Xunit;
using ZALVALIN.WCFMaintenanceService;

namespace Tests.Service
{
    /// <summary>The README's start: mono-service runs CyleNoMaintenanceService.exe with the shipped config.</summary>
    public class ServiceStartTests
    {
        // The endpoint CyleNoMaintenanceService's App.config declares.
        private const string Address = "http://127.0.0.1:8733/CyleNoMaintenanceService/";
        // ServiceConstants.CONFIG_PATH as Mono resolves it with MONO_IOMAP=all.
        private const string ConfigPath = "/SEBIT/CyleNoMaintenanceService/config/config.json";

        [Fact]
        public void MonoServiceStartsTheServiceRunsInitAndAnswers()
        {
            // The service reads its settings from this path, so the shipped config must be in
            // place before the process starts.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.Copy("config.json", ConfigPath, true);
            var workDir = Path.Combine(HostedService.TempRoot, "service-run");
            // A fresh work folder means the log read below holds only this run's lines.
            if (Directory.Exists(workDir))
                Directory.Delete(workDir, true);
            Directory.CreateDirectory(workDir);
            var exe = Path.GetFullPath("CyleNoMaintenanceService.exe");
            // -d: makes workDir the service's current folder, which is why its log ends up under
            // workDir/QUANETO/Log. -l: keeps the lock file inside that folder.
            var startInfo = new ProcessStartInfo("mono-service", "--debug -l:" + Path.Combine(workDir, "service.lock") + " -d:" + workDir + " " + exe) { UseShellExecute = false };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The run gets a registry of its own, so it does not share values with the test
            // process.
            startInfo.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(workDir, "registry");

            using (var service = Process.Start(startInfo))
            {
                try
                {
                    // The call only succeeds once the service has opened its host, so this also
                    // waits for start-up before the log is read.
                    Assert.Equal(typeof(MaintenanceService).Assembly.GetName().Version.ToString(), CallWithRetry());
                    var log = File.ReadAllText(Path.Combine(workDir, "QUANETO", "Log", "cylenoService.log"));
                    Assert.Contains("Configuration settings read from", log);
                    Assert.Contains("Console watch thread started.", log);
                }
                finally
                {
                    // Killing in finally stops a failed assert from leaving the service holding
                    // port 8733, which would break later runs.
                    if (!service.HasExited)
                        service.Kill();
                    service.WaitForExit(5000);
                }
            }
        }

        private static string CallWithRetry()
        {
            var binding = new BasicHttpBinding { OpenTimeout = TimeSpan.FromSeconds(5), SendTimeout = TimeSpan.FromSeconds(10) };
            // Up to 40 retries 500 ms apart: about 20 s of sleeping, plus up to 5 s open timeout
            // per attempt. The 41st failure is thrown to the test.
            for (var attempt = 0; ; attempt++)
            {
                // A new factory is made for each attempt because a factory that has faulted cannot
                // be opened again.
                var factory = new ChannelFactory<IMaintenanceService>(binding, new EndpointAddress(Address));
                try
                {
                    return factory.CreateChannel().GetRControlServiceVersion();
                }
                catch (Exception ex) when ((ex is CommunicationException || ex is TimeoutException) && attempt < 40)
                {
                    Thread.Sleep(500);
                }
                finally
                {
                    // This also runs after a successful call; the result has already been read by
                    // then.
                    factory.Abort();
                }
            }
        }
    }
}
