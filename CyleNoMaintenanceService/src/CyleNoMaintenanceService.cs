/*
 * Runs as a Windows service that hosts a WCF endpoint for MaintenanceService. OnStart runs
 * Initializer.Init before opening the ServiceHost, and OnStop closes the host only if OnStart
 * created it.
 */
using System.ServiceModel;
using ZALVALIN.WCFMaintenanceService;
using ZALVALIN.WCFMaintenanceService.Common;
using ZALVALIN.CyleNoUtils;
using System.ServiceProcess;

namespace CyleNoMaintenanceService
{
    public partial class CyleNoMaintenanceService : ServiceBase
    {
        ServiceHost host = null;

        public CyleNoMaintenanceService()
        {
            this.InitializeComponent();
            // Logged in the constructor, so it is written before OnStart has initialized anything
            // or opened the host.
            Logger.Log("CyleNo Maintenance Service Successfully Started.");
            
        }

        protected override void OnStart(string[] args)
        {
            Initializer.Init();
            host = new ServiceHost(typeof(MaintenanceService));
            host.Open();
        }

        protected override void OnStop()
        {
            if (host != null)
                host.Close();
        }
    }
}
