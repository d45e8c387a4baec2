/*
 * Process entry point that registers an unhandled-exception logger and then hands one
 * CyleNoMaintenanceService instance to the service control manager.
 */
using System;
using System.ServiceProcess;
using ZALVALIN.CyleNoUtils;

namespace CyleNoMaintenanceService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Registered before the service is constructed, so exceptions from its constructor are
            // also logged.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
            { 
                new CyleNoMaintenanceService() 
            };
            ServiceBase.Run(ServicesToRun);
        }

        static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // The as cast yields null when the thrown object is not an Exception.
            Logger.LogError(e.ExceptionObject as Exception, "Oops Something Wrong:( Unhandled runtime exception occured!");
        }
    }
}
