using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ZALVALIN.SolveNex.Constants;

namespace ZALVALIN.CyleNoUtils.Utils
{
    /// <summary>
    /// HTTP requests between classroom devices: an operation named in the CyleNo-Operation header,
    /// the session token in CyleNo-AccessToken and a UTF-8 body, posted to http://host:port/.
    /// </summary>
    public static class HttpConnectionUtil
    {
        public enum RequestMethod
        {
            GET,
            POST
        }

        /// <summary>
        /// Device requests wait this long at most, so an unreachable device fails in seconds.
        /// </summary>
        private const int REQUEST_TIMEOUT_MS = 5000;

        /// <summary>
        /// Posts the operation and returns the reply body; throws when the device cannot be reached.
        /// </summary>
        public static byte[] RequestData(string host, int port, string operation, string body, string accessToken)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new UriBuilder("http", host, port).Uri);
            request.Method = "POST";
            request.Proxy = null;
            request.Timeout = REQUEST_TIMEOUT_MS;
            request.ReadWriteTimeout = REQUEST_TIMEOUT_MS;
            request.ContentType = "text/plain; charset=utf-8";
            request.Headers.Add(CommunicationConstants.HTTP_HEADER_OPERATION, operation);
            request.Headers.Add(CommunicationConstants.HTTP_HEADER_ACCESS_TOKEN, accessToken ?? String.Empty);

            byte[] content = Encoding.UTF8.GetBytes(body ?? String.Empty);
            request.ContentLength = content.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(content, 0, content.Length);
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            using (MemoryStream data = new MemoryStream())
            {
                responseStream.CopyTo(data);
                return data.ToArray();
            }
        }

        /// <summary>
        /// Sends the request on a pool thread without waiting for it; a failure is only logged.
        /// </summary>
        public static void SendRequestAsync(string host, int port, string operation, string body, string accessToken)
        {
            Task.Run(() =>
            {
                try
                {
                    RequestData(host, port, operation, body, accessToken);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Request " + operation + " to " + host + ":" + port + " failed.");
                }
            });
        }

        /// <summary>
        /// Web request: GET puts the parameters in the query string, POST sends them form-encoded.
        /// </summary>
        public static string RequestString(string uri, NameValueCollection parameters, RequestMethod method, NameValueCollection headers)
        {
            string query = parameters == null ? String.Empty : String.Join("&", parameters.AllKeys.Select(key =>
                Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(parameters[key] ?? String.Empty)));

            string target = uri;
            if (method == RequestMethod.GET && query.Length > 0)
            {
                target += (uri.Contains("?") ? "&" : "?") + query;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(target);
            request.Method = method.ToString();
            if (headers != null)
            {
                foreach (string key in headers.AllKeys)
                {
                    request.Headers.Add(key, headers[key]);
                }
            }

            if (method == RequestMethod.POST)
            {
                byte[] content = Encoding.UTF8.GetBytes(query);
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = content.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }
            }

            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
