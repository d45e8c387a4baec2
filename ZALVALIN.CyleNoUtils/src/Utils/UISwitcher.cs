using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class UISwitcher
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(String lpClassName, String lpWindowName);
        [DllImport("user32.dll")]
        static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll")]
        static extern bool ShowWindow(
            IntPtr hWnd,
            int nCmdShow);

        [DllImport("User32.dll")]
        public static extern int SetForegroundWindow(
            IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool BringWindowToTop(
            IntPtr hWnd);
        [DllImport("User32.dll", SetLastError = true)]
        static extern void SwitchToThisWindow(
            IntPtr hWnd,
            bool fAltTab);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetClassName(IntPtr hWnd,
            System.Text.StringBuilder lpClassName, //the buffer to store the class name in
            int nMaxCount); // the size of the buffer

        [DllImport("user32.dll")]
        static extern bool EnumThreadWindows(
            int dwThreadId,
            EnumThreadDelegate lpfn,
            IntPtr lParam);
        private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        const int WM_SYSCOMMAND = 0x112;
        const int SC_MINIMIZE = 0xF020;
        

        public static void SwitchToProcess(string processName)
        {
            // Hides the Start menu window, found by class and title, with nCmdShow 0 meaning
            // SW_HIDE, then brings the first process of that name (no ".exe") to the front.
            ShowWindow(FindWindow("DV2ControlHost","Start menu"), 0);
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0)
                SwitchToProcess(processes[0]);
        }
        /// <summary>
        /// SwitchToThisWindow is called before SetForegroundWindow, which Windows can refuse for a
        /// background process. MainWindowHandle is zero for a process without a visible main
        /// window.
        /// </summary>
        public static void SwitchToProcess(Process proc)
        {
            SwitchToThisWindow(proc.MainWindowHandle, true);
            SetForegroundWindow(proc.MainWindowHandle);
        }
        public static void SwitchToWindow(IntPtr windowHandle)
        {
            SwitchToThisWindow(windowHandle, true);
            SetForegroundWindow(windowHandle);
        }


        private static string GetWindowClassName(IntPtr hWnd)
        {
            //get the class name
            const int strSize = 100;
            System.Text.StringBuilder className = new System.Text.StringBuilder(strSize);
            int length = GetClassName(hWnd, className, className.Capacity);
            if (length != 0)
            {
                return className.ToString();
            }
            return null;
        }

        /// <summary>
        /// Collects every top-level window of each thread in the process, visible or not.
        /// </summary>
        private static IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processID)
        {
            var handles = new List<IntPtr>();

            // delEnum stays referenced until all EnumThreadWindows calls return, so the callback
            // is not collected while native code uses it.
            EnumThreadDelegate delEnum = delegate (IntPtr hWnd, IntPtr param)
            {
                string className = GetWindowClassName(hWnd);
                handles.Add(hWnd);
                return true;
            };

            foreach (ProcessThread thread in Process.GetProcessById(processID).Threads)
                EnumThreadWindows(thread.Id, delEnum, IntPtr.Zero);

            return handles;
        }
    }
}
