using System;
using System.Net;
using System.Text;
using SolveNex.Constants;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Util
{
    /// <summary>
    /// Callback of the local listener on port 8093 (LISTENER_SMARTBOARD_PATH). No operation is served
    /// on it: each request is logged and answered "Success", which tells a local caller the app runs.
    /// </summary>
    public static class SmartBoardListenerUtil
    {
        public static void ListenerCallback(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                // The listener was stopped while waiting for a request.
                return;
            }

            try
            {
                Logger.Log("Smart board listener request: " + context.Request.Headers[CommunicationConstants.HTTP_HEADER_OPERATION]);
                byte[] data = Encoding.UTF8.GetBytes("Success");
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Smart board listener request failed.");
            }
        }
    }
}
