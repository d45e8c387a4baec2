using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using SolveNex.Constants;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Util.SmartBoardClientHttpListener
{
    public class HttpMessageEventArgs : EventArgs
    {
        public string MessageType { get; set; }
        public object Args { get; set; }
    }

    /// <summary>
    /// Serves the teacher's commands on port 8096: the operation comes in the CyleNo-Operation header
    /// and its argument (a URL, or nothing) as the UTF-8 body.
    /// </summary>
    public class SmartBoardClientHttpListener
    {
        public delegate void HttpMessageEventHandler(object sender, HttpMessageEventArgs e);
        public event HttpMessageEventHandler HttpMessageEvent;

        /// <summary>
        /// Null until Init runs, so a request carrying an operation header before then throws at
        /// Contains.
        /// </summary>
        private HashSet<string> operations;

        /// <summary>
        /// Sets the operations this listener answers.
        /// </summary>
        public void Init()
        {
            operations = new HashSet<string>()
            {
                OperationConstants.CLIENT_OPERATION_OPEN_WIDGET_ON_SMARTBOARD,
                OperationConstants.CLIENT_OPERATION_LAUNCH_URL_ON_SMARTBOARD,
                OperationConstants.SOCKET_OPERATION_STOP_RDP_VIEWER,
                OperationConstants.CLIENT_OPERATION_END_CLASS
            };
        }

        /// <summary>
        /// Raises HttpMessageEvent for a known operation and replies "Success"; other operations get 400.
        /// </summary>
        public void ListenerCallback(HttpListenerContext context)
        {
            // A missing header gives null, which is answered with 400.
            string operation = context.Request.Headers[CommunicationConstants.HTTP_HEADER_OPERATION];
            string body;
            // The body is read to the end even for an unknown operation, before the reply is
            // chosen.
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string reply = "Success";
            // HashSet with the default comparer matches exact, case-sensitive text.
            if (operation != null && operations.Contains(operation))
            {
                Logger.Log("Http message received: " + operation);
                // Handler failures are only logged, and the caller still gets 200 with "Success".
                try
                {
                    // Args is the raw body string, which is empty when no body was sent.
                    HttpMessageEvent?.Invoke(this, new HttpMessageEventArgs() { MessageType = operation, Args = body });
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Http message " + operation + " failed.");
                }
            }
            else
            {
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                reply = "Unknown operation";
            }

            byte[] data = Encoding.UTF8.GetBytes(reply);
            // The length is set before writing, and Close sends the response.
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
