using System;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Linq;

namespace EvveRel
{
    public class ClientSocket
    {
        private byte[] bytes = new byte[1024];
        private Socket senderSock;
        private bool waitData;
        public delegate void SocketReceiveHandler(object sender, string e);
        public delegate void SocketReceiveErrorHandler(Exception ex);
        public event SocketReceiveHandler messageReceived;
        public event SocketReceiveErrorHandler OnError;

        /// <summary>
        /// Connect to server with ip.
        /// Call this function when you on the client application.
        /// </summary>
        /// <param name="port">Server port</param>
        /// <param name="ipAddress">Server ip address</param>
        public void ConnecttoServer(IPAddress ipAddress, int port)
        {
            try
            {
                SocketPermission permission = new SocketPermission(NetworkAccess.Connect, TransportType.Tcp, "", SocketPermission.AllPorts);
                permission.Demand();
                Dns.GetHostEntry("");
                IPEndPoint endPoint = new IPEndPoint(ipAddress, port);
                senderSock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                senderSock.NoDelay = false;
                senderSock.Connect(endPoint);
            }
            catch (Exception ex)
            {
                senderSock?.Close();
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Connect to server with machineName(Computer name)
        /// Call this function when you on the client application.
        /// </summary>
        /// <param name="port">Server port</param>
        /// <param name="machineName">Server name</param>
        public void ConnecttoServerByMachineName(string machineName, int port)
        {
            try
            {
                IPAddress ipAddress = Dns.GetHostEntry(machineName).AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                SocketPermission permission = new SocketPermission(NetworkAccess.Connect, TransportType.Tcp, "", SocketPermission.AllPorts);
                permission.Demand();
                IPEndPoint endPoint = new IPEndPoint(ipAddress, port);
                senderSock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                senderSock.NoDelay = false;
                senderSock.Connect(endPoint);
            }
            catch (Exception ex)
            {
                senderSock?.Close();
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Connect to server with Mac address
        /// Call this function when you on the client application.
        /// </summary>
        /// <param name="port">Server port</param>
        /// <param name="macAddress">Server MAC address</param>
        public void ConnecttoServerByMACAddress(string macAddress, int port)
        {
            try
            {
                IPInfo ipinfo = IPInfo.GetIPInfo(macAddress);

                if (ipinfo != null)
                {
                    IPAddress ipAddress =IPAddress.Parse(ipinfo.IPAddress);

                    SocketPermission permission = new SocketPermission(NetworkAccess.Connect, TransportType.Tcp, "", SocketPermission.AllPorts);
                    permission.Demand();
                    Dns.GetHostEntry("");
                    IPEndPoint endPoint = new IPEndPoint(ipAddress, port);
                    senderSock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    senderSock.NoDelay = false;
                    senderSock.Connect(endPoint);
                }
            }
            catch (Exception ex)
            {
                senderSock?.Close();
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Send string message to server.
        /// Call this function when you on the client application.
        /// </summary>
        /// <param name="message">string message</param>
        public bool SendMessage(string message)
        {
            try
            {
                byte[] msg = Encoding.UTF8.GetBytes(message + "<Client Quit>");
                senderSock.Send(msg);
                if (waitData)
                {
                    ReceiveDataFromServer();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Send bytes message to server.
        /// Call this function when you on the client application.
        /// </summary>
        /// <param name="message"> byte[] message</param>

        public void SendMessage(byte[] message)
        {
            try
            {
                byte[] quit = Encoding.UTF8.GetBytes("<Client Quit>");
                byte[] payload = message ?? new byte[0];
                byte[] msg = new byte[payload.Length + quit.Length];
                payload.CopyTo(msg, 0);
                quit.CopyTo(msg, payload.Length);
                senderSock.Send(msg);
                if (waitData)
                {
                    ReceiveDataFromServer();
                }
            }
            catch (Exception ex)
            {
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Receive data from server.
        /// Call this function when you on the client application.
        /// </summary>
        private void ReceiveDataFromServer()
        {
            try
            {
                int bytesRec = senderSock.Receive(bytes);
                string receivedMessage = Encoding.UTF8.GetString(bytes, 0, bytesRec);
                while (senderSock.Available > 0)
                {
                    bytesRec = senderSock.Receive(bytes);
                    receivedMessage += Encoding.UTF8.GetString(bytes, 0, bytesRec);
                }

                if (messageReceived != null)
                {
                    messageReceived(this, receivedMessage);
                }
            }
            catch (Exception ex)
            {
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Disconnect from server
        /// Call this function when you on the client application.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                senderSock.Shutdown(SocketShutdown.Both);
                senderSock.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decide if data will be received.
        /// Default value is false.
        /// Call this function when you on the client application.
        /// </summary>
        public void SetWaitData(bool data)
        {
            waitData = data;
        }

        public bool GetWaitData()
        {
            return waitData;
        }
    }
}
