// Console front of the teacher's tablet stand-in (see TeacherTablet.cs).
using System;
using System.Net;

namespace TeacherStandIn
{
    public static class Program
    {
        /// <summary>
        /// TeacherStandIn.exe [address]: listens on address (127.0.0.1 if none) port 8091, starts a
        /// lesson and prints its class code; then reads commands for the joined board from the console.
        /// </summary>
        public static void Main(string[] args)
        {
            IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : IPAddress.Loopback;
            TeacherTablet tablet = new TeacherTablet(address);
            tablet.Start();
            Console.WriteLine("Class code: " + tablet.StartSession("Lesson").ClassCode);
            Console.WriteLine("Commands: socket <operation> [argument] | http <operation> [argument] | nosession | session | quit");

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (parts.Length >= 2 && parts[0] == "socket")
                        tablet.SendSocketCommand(parts[1], parts.Length > 2 ? parts[2] : String.Empty);
                    else if (parts.Length >= 2 && parts[0] == "http")
                        Console.WriteLine(tablet.SendHttpCommand(parts[1], parts.Length > 2 ? parts[2] : String.Empty));
                    else if (line == "nosession")
                        tablet.EndSession();
                    else if (line == "session")
                        Console.WriteLine("Class code: " + tablet.StartSession("Lesson").ClassCode);
                    else
                        Console.WriteLine("Unknown command.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            tablet.Stop();
        }
    }
}
