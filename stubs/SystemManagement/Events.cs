// Stand-in for System.Management (WMI) off Windows: event watchers for the WQL event queries
// the service writes, found by polling every half second:
//  - Win32_ProcessStartTrace / Win32_ProcessStopTrace / Win32_ProcessTrace, filtered by
//    ProcessName ("name.exe") or ProcessID: a process appears in or leaves the process list (an
//    ended process its parent has not yet reaped, a zombie, has left it);
//  - RegistryKeyChangeEvent (Hive, KeyPath): the values of that key (Mono's emulated
//    registry, reread from its files so changes by other processes count) differ from the last poll.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public class EventQuery
    {
        public EventQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; private set; }
    }

    public class WqlEventQuery : EventQuery
    {
        public WqlEventQuery(string queryOrEventClassName) : base(queryOrEventClassName)
        {
        }
    }

    public class ManagementEventWatcher : IDisposable
    {
        private const int PollInterval = 500;
        private readonly Wql query;
        private readonly object pollLock = new object();
        private Timer timer;
        private Dictionary<int, string> lastProcesses;
        private string lastRegistryValues;

        public ManagementEventWatcher(EventQuery query)
        {
            this.query = Wql.Parse(query.QueryString);
            if (!IsProcessTrace && !IsRegistryKeyChange)
                throw new ManagementException("Invalid class");
        }

        public event EventArrivedEventHandler EventArrived;

        private bool IsProcessTrace
        {
            get { return query.ClassName.StartsWith("Win32_Process", StringComparison.OrdinalIgnoreCase) && query.ClassName.EndsWith("Trace", StringComparison.OrdinalIgnoreCase); }
        }

        private bool IsRegistryKeyChange
        {
            get { return query.ClassName.Equals("RegistryKeyChangeEvent", StringComparison.OrdinalIgnoreCase); }
        }

        public void Start()
        {
            lock (pollLock)
            {
                if (timer != null)
                    return;
                lastProcesses = IsProcessTrace ? Processes() : null;
                lastRegistryValues = IsRegistryKeyChange ? RegistryValues() : null;
                timer = new Timer(Poll, null, PollInterval, PollInterval);
            }
        }

        public void Stop()
        {
            lock (pollLock)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Poll(object state)
        {
            var events = new List<ManagementBaseObject>();
            if (!Monitor.TryEnter(pollLock))
                return;
            try
            {
                if (timer == null)
                    return;
                if (IsProcessTrace)
                {
                    var current = Processes();
                    bool start = !query.ClassName.Equals("Win32_ProcessStopTrace", StringComparison.OrdinalIgnoreCase);
                    bool stop = !query.ClassName.Equals("Win32_ProcessStartTrace", StringComparison.OrdinalIgnoreCase);
                    if (start)
                        events.AddRange(current.Where(p => !lastProcesses.ContainsKey(p.Key)).Select(p => ProcessEvent(p.Key, p.Value)).Where(query.Matches));
                    if (stop)
                        events.AddRange(lastProcesses.Where(p => !current.ContainsKey(p.Key)).Select(p => ProcessEvent(p.Key, p.Value)).Where(query.Matches));
                    lastProcesses = current;
                }
                else
                {
                    var current = RegistryValues();
                    if (current != lastRegistryValues)
                        events.Add(new ManagementBaseObject(new Dictionary<string, object> { { "Hive", Condition("Hive") }, { "KeyPath", Condition("KeyPath") } }));
                    lastRegistryValues = current;
                }
            }
            finally
            {
                Monitor.Exit(pollLock);
            }
            var handler = EventArrived;
            if (handler != null)
                foreach (var newEvent in events)
                    handler(this, new EventArrivedEventArgs(newEvent));
        }

        private string Condition(string name)
        {
            string value;
            return query.Conditions.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static ManagementBaseObject ProcessEvent(int id, string name)
        {
            return new ManagementBaseObject(new Dictionary<string, object> { { "ProcessID", (uint)id }, { "ProcessName", name + ".exe" } });
        }

        private static Dictionary<int, string> Processes()
        {
            var processes = new Dictionary<int, string>();
            foreach (var process in Process.GetProcesses())
            {
                try
                {
                    if (!HasEnded(process.Id))
                        processes[process.Id] = process.ProcessName;
                }
                catch (Exception)
                {
                    // The process ended while the list was read.
                }
                finally
                {
                    process.Dispose();
                }
            }
            return processes;
        }

        /// <summary>
        /// Mono keeps a key's values in one cache per process, read from its values.xml when the key is
        /// first opened and kept while any handle to it stays open: reloading that cache from the file
        /// lets this poll, and every later read in this process, see values another process wrote.
        /// </summary>
        private static void Reload(RegistryKey key)
        {
            var handler = typeof(RegistryKey).GetField("handle", Reflection.BindingFlags.Instance | Reflection.BindingFlags.NonPublic)?.GetValue(key);
            handler?.GetType().GetMethod("Load", Type.EmptyTypes)?.Invoke(handler, null);
        }

        private static bool HasEnded(int id)
        {
            try
            {
                // State is the field after the name in parentheses: Z for a zombie.
                var stat = File.ReadAllText("/proc/" + id + "/stat");
                return stat.Substring(stat.LastIndexOf(')') + 2, 1) == "Z";
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string RegistryValues()
        {
            RegistryHive hive;
            switch (Condition("Hive").ToUpperInvariant())
            {
                case "HKEY_USERS": hive = RegistryHive.Users; break;
                case "HKEY_CURRENT_USER": hive = RegistryHive.CurrentUser; break;
                default: hive = RegistryHive.LocalMachine; break;
            }
            try
            {
                using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(Condition("KeyPath")))
                {
                    if (key == null)
                        return null;
                    Reload(key);
                    return string.Join("\n", key.GetValueNames().OrderBy(n => n).Select(n => n + "=" + Convert.ToString(key.GetValue(n))));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
