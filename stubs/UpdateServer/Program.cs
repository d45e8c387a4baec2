// Console front of the update server stand-in (see UpdateServer.cs).
using System;
using System.IO;
using System.Threading;

namespace UpdateServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// UpdateServer.exe &lt;package folder&gt; [url]: serves the packages in the folder at url
        /// (http://127.0.0.1:8099 if none) and prints each request until Enter (without console input, until it is killed).
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: UpdateServer.exe <package folder> [url, default http://127.0.0.1:8099]");
                return;
            }
            using (var server = new UpdateServer(Path.GetFullPath(args[0]), args.Length > 1 ? args[1] : "http://127.0.0.1:8099"))
            {
                server.RequestServed += line => Console.WriteLine(line);
                Console.WriteLine("Update server at " + server.Url + " serving " + server.PackageFolder);
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
