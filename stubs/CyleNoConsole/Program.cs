// Stand-in for the console program CyleNoConsole (not in this repository), as the maintenance service
// sees it: a process named CyleNoConsole that stays up until it is ended (the service starts it and
// starts it again when it stops).
using System;
using System.Diagnostics;
using System.Threading;

namespace CyleNoConsole
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("CyleNoConsole stand-in running, process id " + Process.GetCurrentProcess().Id);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
