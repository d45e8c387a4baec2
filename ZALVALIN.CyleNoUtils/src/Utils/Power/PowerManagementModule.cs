using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ZALVALIN.CyleNoUtils.Utils.Power
{
    /// <summary>
    /// Keeps the machine and its display awake during a lesson. Windows ties the request to the thread
    /// that makes it, so one background thread holds it until it is told to stop.
    /// </summary>
    public static class PowerManagementModule
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint SetThreadExecutionState(uint esFlags);

        private static readonly object sync = new object();
        private static Thread systemRequiredThread;
        private static ManualResetEvent stopEvent;

        /// <summary>
        /// Starts the thread that holds the request; does nothing when it already runs.
        /// </summary>
        public static void ActivateSystemRequiredThread()
        {
            lock (sync)
            {
                if (systemRequiredThread != null)
                {
                    return;
                }
                ManualResetEvent stop = new ManualResetEvent(false);
                stopEvent = stop;
                systemRequiredThread = new Thread(() => HoldSystemRequired(stop)) { IsBackground = true, Name = "SystemRequired" };
                systemRequiredThread.Start();
            }
        }

        /// <summary>
        /// Ends the request and its thread; does nothing when none runs.
        /// </summary>
        public static void DisableSystemRequiredThread()
        {
            lock (sync)
            {
                if (systemRequiredThread == null)
                {
                    return;
                }
                stopEvent.Set();
                systemRequiredThread.Join();
                systemRequiredThread = null;
                stopEvent = null;
            }
        }

        private static void HoldSystemRequired(ManualResetEvent stop)
        {
            try
            {
                SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
                stop.WaitOne();
                SetThreadExecutionState(ES_CONTINUOUS);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "The system-required state could not be set.");
            }
        }
    }
}
