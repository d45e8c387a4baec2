using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SolveNex.Constants;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Util.SmartBoardSocketUtil
{
    public class SocketMessageEventArgs : EventArgs
    {
        public string MessageType { get; set; }
        public object Args { get; set; }
    }

    /// <summary>
    /// TCP server on SOCKET_PORT_SMARTBOARD for the teacher's commands. A message is the operation,
    /// optionally followed by '|' and its argument (image location, URL or RDP connection string), and
    /// ends with "&lt;Client Quit&gt;" as EvveRel.ClientSocket sends it; one connection may carry several.
    /// </summary>
    public class SmartBoardSocketUtil
    {
        public delegate void SocketMessageEventHandler(object sender, SocketMessageEventArgs e);
        public event SocketMessageEventHandler SocketMessageEvent;

        public const string MESSAGE_END = "<Client Quit>";
        public const char ARGS_SEPARATOR = '|';

        /// <summary>
        /// One shared instance, created on the first GetInstance call.
        /// </summary>
        private static SmartBoardSocketUtil instance;
        private Socket serverSocket;

        public static SmartBoardSocketUtil GetInstance()
        {
            if (instance == null)
            {
                instance = new SmartBoardSocketUtil();
            }
            return instance;
        }

        /// <summary>
        /// Listens on every address of this machine and accepts clients on a background thread.
        /// </summary>
        public void hostServerSocket()
        {
            // IPv4 only; IPAddress.Any accepts on every local IPv4 address.
            serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            serverSocket.Bind(new IPEndPoint(IPAddress.Any, CommunicationConstants.SOCKET_PORT_SMARTBOARD));
            // Up to 10 pending connections can wait for Accept.
            serverSocket.Listen(10);
            new Thread(AcceptClients) { IsBackground = true, Name = "SmartBoardSocketServer" }.Start();
        }

        private void AcceptClients()
        {
            while (true)
            {
                Socket client;
                try
                {
                    // Throws once serverSocket is closed, which ends this loop.
                    client = serverSocket.Accept();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Smart board socket server stopped.");
                    return;
                }
                // client is declared inside the loop, so each thread gets its own socket.
                new Thread(() => ReceiveMessages(client)) { IsBackground = true }.Start();
            }
        }

        private void ReceiveMessages(Socket client)
        {
            byte[] buffer = new byte[1024];
            // The decoder keeps a partial UTF-8 sequence between reads, so a character split
            // across two Receive calls is decoded whole.
            Decoder decoder = Encoding.UTF8.GetDecoder();
            StringBuilder received = new StringBuilder();
            try
            {
                using (client)
                {
                    int count;
                    // Zero bytes means the peer closed the connection. Any text after the last
                    // "<Client Quit>" is then dropped.
                    while ((count = client.Receive(buffer)) > 0)
                    {
                        char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
                        decoder.GetChars(buffer, 0, count, chars, 0);
                        received.Append(chars);

                        string text = received.ToString();
                        int end;
                        // Ordinal search. With "a|b<Client Quit>c<Cli" buffered, "a|b" is raised
                        // and "c<Cli" is kept for the next read.
                        while ((end = text.IndexOf(MESSAGE_END, StringComparison.Ordinal)) >= 0)
                        {
                            RaiseMessage(text.Substring(0, end));
                            text = text.Substring(end + MESSAGE_END.Length);
                        }
                        received.Clear().Append(text);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Smart board socket client failed.");
            }
        }

        private void RaiseMessage(string message)
        {
            // Only the first '|' splits: "startRdpViewer|x|y" gives type "startRdpViewer" and args
            // "x|y". With no '|', args is empty.
            int separator = message.IndexOf(ARGS_SEPARATOR);
            string messageType = separator < 0 ? message : message.Substring(0, separator);
            string args = separator < 0 ? String.Empty : message.Substring(separator + 1);
            Logger.Log("Socket message received: " + messageType);
            try
            {
                // Handlers run on this connection's thread. A failure is logged and later messages
                // are still raised.
                SocketMessageEvent?.Invoke(this, new SocketMessageEventArgs() { MessageType = messageType, Args = args });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Socket message " + messageType + " failed.");
            }
        }
    }
}
