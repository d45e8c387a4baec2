using System;
using System.Collections.Concurrent;
using SmartBoardCyleNo.Common;
using SmartBoardCyleNo.Util.SmartBoardClientHttpListener;
using SmartBoardCyleNo.Util.SmartBoardSocketUtil;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.SmartBoard
{
    /// <summary>
    /// The smart-board app's listeners and socket server, started once as MainWindow starts them, with
    /// handlers that keep what they are raised with.
    /// </summary>
    public class SmartBoardApp : IDisposable
    {
        public readonly BlockingCollection<SocketMessageEventArgs> SocketMessages = new BlockingCollection<SocketMessageEventArgs>();
        public readonly BlockingCollection<HttpMessageEventArgs> HttpMessages = new BlockingCollection<HttpMessageEventArgs>();

        public SmartBoardApp()
        {
            Initializer.Init((sender, e) => SocketMessages.Add(e), (sender, e) => HttpMessages.Add(e));
            // The address Initializer keeps as the board's own (loopback in the test namespace).
            OwnIPAddress = SystemChecker.GetMyValidIP();
        }

        public string OwnIPAddress { get; private set; }

        public void Clear()
        {
            while (SocketMessages.TryTake(out _)) { }
            while (HttpMessages.TryTake(out _)) { }
        }

        public void Dispose()
        {
            Initializer.Terminate();
        }
    }
}
