using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.Config;
using ZALVALIN.SolveNex.Models.Settings;
using ZALVALIN.SolveNex.Utils;
using ZALVALIN.WCFMaintenanceService;
using ZALVALIN.WCFMaintenanceService.Common;

namespace Tests.Service
{
    /// <summary>
    /// MaintenanceService in a real ServiceHost on 127.0.0.1 (basicHttpBinding, as App.config
    /// declares it) and a WCF client for it; the settings come from the shipped config.json.
    /// </summary>
    public sealed class HostedService : IDisposable
    {
        /// <summary>
        /// Shared by every test class. Each class removes and recreates only its own subfolder.
        /// </summary>
        public static readonly string TempRoot = Path.Combine(Path.GetTempPath(), "svc-tests");
        private readonly ServiceHost host;
        private readonly ChannelFactory<IMaintenanceService> factory;

        public HostedService()
        {
            Directory.CreateDirectory(TempRoot);
            // Keeps the PowerShell stand-in's record out of the machine's (test.sh moves Mono's registry likewise).
            Environment.SetEnvironmentVariable("POWERSHELL_STANDIN_LOG", Path.Combine(TempRoot, "powershell.log"));
            // A free port per fixture keeps this host away from the fixed 8733 that the service
            // started with mono-service listens on.
            var address = "http://127.0.0.1:" + FreePort() + "/CyleNoMaintenanceService/";
            host = new ServiceHost(typeof(MaintenanceService));
            host.AddServiceEndpoint(typeof(IMaintenanceService), new BasicHttpBinding(), address);
            host.Open();
            // The client must use the same binding type as the endpoint, or the two sides cannot
            // talk.
            factory = new ChannelFactory<IMaintenanceService>(new BasicHttpBinding(), new EndpointAddress(address));
            Client = factory.CreateChannel();
        }

        public IMaintenanceService Client { get; private set; }

        public static ConfigModel SampleConfig(string updateServer)
        {
            // config.json is read from the current folder, so it must be copied next to the test
            // assembly.
            var config = JsonUtil.DeserializeObject<ConfigModel>(File.ReadAllText("config.json"));
            config.UpdateHttpConn = updateServer;
            return config;
        }

        public static void UseSettings(ConfigModel config)
        {
            // This is a static slot: it replaces the settings for the whole test process,
            // including the hosted service.
            SystemManager.CurrentSettings = new CyleNoSettings(new ServiceSettingsChangeObserver()) { Config = config };
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped again so the host
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Abort ends the client without a close handshake, so Dispose does not throw when a
            // channel has faulted. The host is closed after the client.
            factory.Abort();
            host.Close();
        }
    }
}
