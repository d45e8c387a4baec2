using System.Collections.Generic;
using UpdateServerStandIn;
using Xunit;
using ZALVALIN.SolveNex.Interfaces;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.Settings;
using ZALVALIN.WCFMaintenanceService.Common;
using ZALVALIN.WCFMaintenanceService.Threads;

namespace Tests.Service
{
    /// <summary>The settings' change callbacks and the service's reactions to them.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Records each callback as text, in call order, so the test can compare the exact
        /// sequence.
        /// </summary>
        private class RecordingObserver : IVClassSettingsChangeObserver
        {
            public readonly List<string> Calls = new List<string>();
            public void NetworkAvailabilityChanged(bool value) { Calls.Add("network " + value); }
            public void InternetAvailabilityChanged(bool value) { Calls.Add("internet " + value); }
            public void CyleNoServerAvailabilityChanged(bool value) { Calls.Add("server " + value); }
            public void CyleNoStatusChanged(CyleNoStatus status) { Calls.Add("status " + (int)status); }
        }

        [Fact]
        public void ObserverIsCalledOnlyWhenAValueChanges()
        {
            var observer = new RecordingObserver();
            var settings = new CyleNoSettings(observer);

            // Setting false first produces no call, because the value starts out false.
            settings.IsNetworkAvailable = false;
            settings.IsNetworkAvailable = true;
            settings.IsNetworkAvailable = true;
            settings.IsInternetAvailable = true;
            settings.IsCyleNoServerAvailable = true;
            settings.IsCyleNoServerAvailable = false;
            settings.CyleNoStatus = CyleNoStatus.CyleNoNotAvailable;
            settings.CyleNoStatus = CyleNoStatus.Running;
            settings.CyleNoStatus = CyleNoStatus.Running;
            // A closed session is the state in which downloaded updates get installed.
            settings.CyleNoStatus = CyleNoStatus.Closed;

            // Ten writes give six calls: repeated values are dropped, and the four status writes
            // give only two calls, the last one reported as CyleNoNotAvailable.
            Assert.Equal(new[] { "network True", "internet True", "server True", "server False", "status 1", "status " + (int)CyleNoStatus.CyleNoNotAvailable }, observer.Calls);
        }

        [Fact]
        public void ReachableUpdateServerStartsUpdateCheckAndTimerUnreachableStopsTimer()
        {
            using (var server = new UpdateServer())
            {
                HostedService.UseSettings(HostedService.SampleConfig(server.Url));
                // The checker is a static slot; a fresh one keeps state left by earlier tests out
                // of this check.
                Initializer.UpdateChecker = new UpdateChecker();

                SystemManager.CurrentSettings.IsCyleNoServerAvailable = true;

                // This is asserted without waiting: setting the server as available starts the
                // checker before the setter returns.
                Assert.True(Initializer.UpdateChecker.IsRunning);
                Assert.Contains(server.Requests, r => r.StartsWith("/Update/GetCurrentApps/default?"));

                SystemManager.CurrentSettings.IsCyleNoServerAvailable = false;

                Assert.False(Initializer.UpdateChecker.IsRunning);
            }
        }

        [Fact]
        public void NetworkLossMarksInternetAndUpdateServerUnavailable()
        {
            var config = HostedService.SampleConfig("http://127.0.0.1:1");
            config.UpdatePlatform = UpdatePlatform.SCCM;
            HostedService.UseSettings(config);
            var settings = SystemManager.CurrentSettings;
            settings.IsInternetAvailable = true;
            settings.IsCyleNoServerAvailable = true;
            // Network is set last, so the other two values are already true when the network is
            // lost, and the assert shows the loss reset them.
            settings.IsNetworkAvailable = true;

            settings.IsNetworkAvailable = false;

            Assert.False(settings.IsInternetAvailable);
            Assert.False(settings.IsCyleNoServerAvailable);
        }
    }
}
