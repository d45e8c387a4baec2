using System;
using System.Diagnostics;
using System.IO;

namespace ZALVALIN.CyleNoUtils.Utils
{
    /// <summary>
    /// Starts one program. Run returns its process id, or 0 when it could not be started (the
    /// error is logged), so a missing program does not stop the caller.
    /// </summary>
    public class Win32ProcessHelper
    {
        private readonly string processName;
        private readonly string fileName;
        private readonly string arguments;
        private Process process;

        public Win32ProcessHelper(string processName, string exePath)
            : this(processName, exePath, string.Empty)
        {
        }

        public Win32ProcessHelper(string processName, string fileName, string arguments)
        {
            this.processName = processName;
            // Off Windows a Windows path's backslashes become '/': Mono's Process.Start does not map
            // them, even with MONO_IOMAP.
            this.fileName = Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', '/');
            this.arguments = arguments;
        }

        public int Run()
        {
            return Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false });
        }

        public void RunAsAdmin()
        {
            Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = true, Verb = "runas" });
        }

        public void WaitForExit()
        {
            if (process != null)
            {
                process.WaitForExit();
            }
        }

        private int Start(ProcessStartInfo startInfo)
        {
            try
            {
                process = Process.Start(startInfo);
                return process == null ? 0 : process.Id;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Could not start " + processName + " (" + fileName + ")");
                return 0;
            }
        }
    }
}
