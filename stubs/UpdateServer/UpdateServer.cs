// Stand-in for the product's update server (not in this repository), from what the maintenance
// service (ZALVALIN.WCFMaintenanceService UpdateUtil, TriggerEvents) asks of it over HTTP:
//  - GET /Update/Test (header AccessCode): the availability probe;
//  - GET /Update/GetCurrentApps/{group}?{device info}: JSON list of UpdateItem, one per application
//    (UpgradeCode), at the highest ProductVersion among the packages in its package folder;
//  - GET /Update/Download/{file}?{device info}: the package file (RequestUrl of its item);
//  - GET /Update/UpdateDeviceInstallStatus?{device info}&status=<int>&applicationId=<id>: records
//    the reported status.
// A package is a record file of "Property=Value" lines, read through the Windows Installer stand-in
// (ProductCode, UpgradeCode, ProductVersion, ProductName; optional ExecutableNames, default
// "<ProductName>.exe"). Files are read at each request, so packages can be added while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Deployment.WindowsInstaller;
using Newtonsoft.Json;
using ZALVALIN.SolveNex.Models.Update;

namespace UpdateServerStandIn
{
    /// <summary>One install status a device reported.</summary>
    public class ReportedStatus
    {
        public string ApplicationId { get; set; }
        public UpdateStatus Status { get; set; }
        public string UniqueDeviceId { get; set; }
    }

    public sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();
        private readonly List<ReportedStatus> statuses = new List<ReportedStatus>();

        /// <summary>Serves the packages in packageFolder (none if null) at url (a free loopback port if null).</summary>
        public UpdateServer(string packageFolder = null, string url = null)
        {
            PackageFolder = packageFolder;
            Url = (url ?? "http://127.0.0.1:" + FreePort()).TrimEnd('/');
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "UpdateServerStandIn" }.Start();
        }

        public string Url { get; private set; }

        public string PackageFolder { get; private set; }

        /// <summary>Raised with one line for each request answered.</summary>
        public event Action<string> RequestServed;

        /// <summary>Path and query of each request, in order.</summary>
        public List<string> Requests
        {
            get { lock (requests) return new List<string>(requests); }
        }

        public List<ReportedStatus> Statuses
        {
            get { lock (statuses) return new List<ReportedStatus>(statuses); }
        }

        /// <summary>The applications the server lists now, one per upgrade code, highest version.</summary>
        public List<UpdateItem> CurrentApps()
        {
            if (PackageFolder == null || !Directory.Exists(PackageFolder))
                return new List<UpdateItem>();
            return Directory.GetFiles(PackageFolder)
                .Select(file => new { File = Path.GetFileName(file), Property = (Func<string, string>)new Database(file).ExecutePropertyQuery })
                .Where(p => { Version v; return p.Property("UpgradeCode") != null && Version.TryParse(p.Property("ProductVersion"), out v); })
                .GroupBy(p => p.Property("UpgradeCode").ToUpperInvariant())
                .Select(g => g.OrderByDescending(p => Version.Parse(p.Property("ProductVersion"))).First())
                .Select(p => new UpdateItem()
                {
                    Id = p.Property("UpgradeCode"),
                    UpgradeCode = p.Property("UpgradeCode"),
                    Name = Value(p.Property("ProductName"), p.File),
                    Version = p.Property("ProductVersion"),
                    RequestUrl = Url + "/Update/Download/" + Uri.EscapeDataString(p.File),
                    ItemType = UpdateItemType.Msi,
                    ExecutableNames = Value(p.Property("ExecutableNames"), Value(p.Property("ProductName"), p.File) + ".exe")
                })
                .OrderBy(i => i.Name, StringComparer.Ordinal)
                .ToList();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Reply(context.Response, HttpStatusCode.InternalServerError, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            lock (requests) requests.Add(request.RawUrl);
            var path = request.Url.AbsolutePath;
            var query = request.QueryString;
            HttpStatusCode code = HttpStatusCode.OK;
            string type = "application/json";
            byte[] body;

            if (path == "/Update/Test")
            {
                code = request.Headers["AccessCode"] == null ? HttpStatusCode.Unauthorized : HttpStatusCode.OK;
                body = Encoding.UTF8.GetBytes(code == HttpStatusCode.OK ? "OK" : "No access code");
                type = "text/plain";
            }
            else if (path.StartsWith("/Update/GetCurrentApps/"))
            {
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(CurrentApps()));
            }
            else if (path.StartsWith("/Update/Download/"))
            {
                var file = PackageFolder == null ? null : Path.Combine(PackageFolder, Path.GetFileName(Uri.UnescapeDataString(path.Substring("/Update/Download/".Length))));
                type = "application/octet-stream";
                if (file != null && File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                }
                else
                {
                    code = HttpStatusCode.NotFound;
                    body = new byte[0];
                }
            }
            else if (path == "/Update/UpdateDeviceInstallStatus")
            {
                int status;
                if (query["applicationId"] == null || !int.TryParse(query["status"], out status))
                {
                    code = HttpStatusCode.BadRequest;
                }
                else
                {
                    lock (statuses) statuses.Add(new ReportedStatus() { ApplicationId = query["applicationId"], Status = (UpdateStatus)status, UniqueDeviceId = query["UniqueDeviceId"] });
                }
                body = Encoding.UTF8.GetBytes(code == HttpStatusCode.OK ? "true" : "false");
            }
            else
            {
                code = HttpStatusCode.NotFound;
                body = new byte[0];
            }
            Reply(context.Response, code, type, body);
            var served = RequestServed;
            if (served != null)
                served((int)code + " " + request.HttpMethod + " " + request.RawUrl);
        }

        private static void Reply(HttpListenerResponse response, HttpStatusCode code, string type, byte[] body)
        {
            response.StatusCode = (int)code;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private static string Value(string value, string otherwise)
        {
            return string.IsNullOrEmpty(value) ? otherwise : value;
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
