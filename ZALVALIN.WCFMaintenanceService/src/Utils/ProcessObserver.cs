/*
 * Starts WMI watchers for process start, stop or any trace events and keeps each one in a shared,
 * locked list so it can later be stopped by name, by name and event type, or all at once. For a
 * stop watch, it first finds the running process by name, or launches the console when none runs,
 * and records start dates and a start count in SystemManager that the stop handler reads to
 * throttle restarts. The stop watcher then targets that one process ID. Stopping a watcher stops
 * and disposes it and removes its entry.
 */
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.WCFMaintenanceService.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace ZALVALIN.WCFMaintenanceService.Utils
{
    public static class ProcessObserver
    {
        public enum ProcessEventType
        {
            Start,
            Stop,
            Any
        }

        /// <summary>
        /// ProcessName keeps the name as passed in, before .exe is added or removed, so the stop
        /// lookups only match when given that same form.
        /// </summary>
        private class ProcessObserveInfo
        {
            public string ProcessName { get; set; }
            public ProcessEventType  ProcessEventType { get; set; }
            public ManagementEventWatcher ProcessWatcher { get; set; }
        }

        private const string processStartQueryPattern = @"SELECT * FROM Win32_ProcessStartTrace WHERE ProcessName='{0}'";
        /// <summary>
        /// Stop events are matched by process ID, not by name, so each stop watcher sees only the
        /// end of the one process it was created for.
        /// </summary>
        private const string processStopQueryPattern = @"SELECT * FROM Win32_ProcessStopTrace WHERE ProcessID='{0}'";

        private const string processAnyQueryPattern = @"SELECT * FROM Win32_ProcessTrace WHERE ProcessName='{0}'";

        private static List<ProcessObserveInfo> processObserveInfos = new List<ProcessObserveInfo>();

        public static void ObserveProcessEvents(string processName, EventArrivedEventHandler handler, ProcessEventType eventType)
        {
            ProcessObserveInfo observeInfo = new ProcessObserveInfo {  ProcessName = processName, ProcessEventType = eventType };

            string query;
            switch(eventType)
            {
                case ProcessEventType.Start:
                    // Start traces report names with the extension, so "app" becomes "app.exe",
                    // and a name that already ends in ".exe" is left as it is.
                    if (!processName.EndsWith(".exe"))
                        processName += @".exe";
                    query = string.Format(processStartQueryPattern, EscapeWqlValue(processName));
                    observeInfo.ProcessWatcher = new ManagementEventWatcher(new WqlEventQuery(query));
                    break;
                case ProcessEventType.Stop:
                    // GetProcessesByName takes names without the extension, so "app.exe" becomes
                    // "app".
                    if (processName.EndsWith(".exe"))
                        processName = processName.Remove(processName.Length - 4, 4);
                    int processId = 0;
                    Process[] consoles = Process.GetProcessesByName(processName);

                    // With no match, the console from the service constants is launched, and the
                    // ID returned by Run is the one watched.
                    if(consoles.Length == 0)
                    {
                        var helper = new Win32ProcessHelper(ServiceConstants.CyleNoConsoleExeName, ServiceConstants.CyleNoConsolePath);
                        processId = helper.Run();

                        // These values feed the stop handler's restart throttling: the first date
                        // is set only when a new run of restarts begins, with the count at 0, and
                        // each launch adds one to the count.
                        SystemManager.LastConsoleStartDate = DateTime.Now;
                        if (SystemManager.ConsoleStartCount == 0)
                        {
                            SystemManager.FirstConsoleStartDate = DateTime.Now;
                        }
                        SystemManager.ConsoleStartCount++;
                        Logger.Log($"Process Started: {processName} - Process Id: {processId}");
                    }
                    else
                    {
                        // With several matching processes, only the first one's ID is watched.
                        processId = consoles[0].Id;
                    }

                    // The ID is an integer, so it is formatted in without escaping.
                    query = string.Format(processStopQueryPattern, processId);
                    observeInfo.ProcessWatcher = new ManagementEventWatcher(new WqlEventQuery(query));
                    break;
                case ProcessEventType.Any:
                default:
                    if (!processName.EndsWith(".exe"))
                        processName += @".exe";
                    query = string.Format(processAnyQueryPattern, EscapeWqlValue(processName));
                    observeInfo.ProcessWatcher = new ManagementEventWatcher(new WqlEventQuery(query));
                    break;
            }
            observeInfo.ProcessWatcher.EventArrived += handler;
            // If Start throws, the entry never reaches the list, so no stop call can find it.
            observeInfo.ProcessWatcher.Start();

            Logger.Log("Process Observations Started: " + processName);

            // The list is changed from WMI event threads and from callers, so each use of it locks it.
            lock (processObserveInfos)
                processObserveInfos.Add(observeInfo);
        }

        private static string EscapeWqlValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again: a'b becomes a\'b.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        public static void StopAllObservations()
        {
            List<ProcessObserveInfo> observeInfosToStop;
            // A copy is taken because StopObserving removes entries from the shared list while it
            // walks its argument.
            lock (processObserveInfos)
                observeInfosToStop = processObserveInfos.ToList();
            StopObserving(observeInfosToStop);
        }

        public static void StopObservingProcess(string processName)
        {
            List<ProcessObserveInfo> observeInfosToStop;
            lock (processObserveInfos)
                observeInfosToStop = processObserveInfos.Where(o => o.ProcessName == processName).ToList();

            StopObserving(observeInfosToStop);
        }

        public static void StopObservingProcess(string processName, ProcessEventType eventType)
        {
            List<ProcessObserveInfo> observeInfosToStop;
            lock (processObserveInfos)
                observeInfosToStop = processObserveInfos.Where(o => o.ProcessName == processName && o.ProcessEventType == eventType).ToList();

            StopObserving(observeInfosToStop);
        }

        private static void StopObserving(List<ProcessObserveInfo> observeInfos)
        {
            foreach (var observeInfo in observeInfos)
            {
                // If Stop or Dispose throws, the error is swallowed, the entry stays in the list,
                // and the loop goes on with the rest.
                try
                {
                    observeInfo.ProcessWatcher.Stop();
                    observeInfo.ProcessWatcher.Dispose();
                    // Each removal takes the lock again, since event threads may add entries while
                    // the loop runs.
                    lock (processObserveInfos)
                        processObserveInfos.Remove(observeInfo);
                    Logger.Log($"Process Observation Stopped: {observeInfo.ProcessName} - Event Type: {observeInfo.ProcessEventType}");
                }
                catch { }
            }
        }
    }
}
