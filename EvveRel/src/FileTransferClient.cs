/*
 * Sends one file to a TCP server as a single framed message: integer length fields, then the UTF-8
 * file name, optionally the type name, then the raw file bytes. ConnecttoServer creates
 * senderSock, which SendFile, ReceiveDataFromServer and Disconnect all use, so it must succeed
 * before any of them. When waitData is set through SetWaitData, each send blocks for a text reply
 * from the server, delivered through messageReceived. Failures are not thrown to the caller; they
 * go to OnError instead.
 */
using SolveNex.Models;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace EvveRel
{
    public class FileTransferClient
    {
        /// <summary>
        /// Reused for every reply read; replies longer than 1024 bytes are read in several passes
        /// by ReceiveDataFromServer.
        /// </summary>
        private byte[] bytes = new byte[1024];
        private Socket senderSock;
        /// <summary>
        /// When true, each SendFile call waits for and reports a reply after sending; false by
        /// default and changed only through SetWaitData.
        /// </summary>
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
                // Demand throws if TCP connections are not permitted, which lands in the catch
                // below before any socket is created.
                permission.Demand();
                Dns.GetHostEntry("");
                IPEndPoint endPoint = new IPEndPoint(ipAddress, port);

                senderSock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // Leaves Nagle's algorithm on, so small writes may be coalesced before sending.
                senderSock.NoDelay = false;
                senderSock.Connect(endPoint);
            }
            catch (Exception ex)
            {
                // Closes a socket that was created but failed to connect; the null-conditional
                // covers a failure before the socket existed. The exception is handed to OnError
                // rather than rethrown.
                senderSock?.Close();
                if (OnError != null)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Builds one buffer laid out as data length (4 bytes), name length (4), type-name length
        /// (4), name bytes, type-name bytes, file bytes. For a 5-byte name, a 5-character type name
        /// and 100 bytes of data, the buffer is 122 bytes, the name starts at 12, the type name at
        /// 17 and the data at 22. BitConverter writes the integers in the sending machine's byte
        /// order.
        /// </summary>
        public void SendFile(string filePath, string fileName,ReceivingFileType fileType)
        {
            try
            {
                byte[] fileNameByte = Encoding.UTF8.GetBytes(fileName);
                byte[] fileTypeNameByte = Encoding.UTF8.GetBytes(fileType.ToString());
                // The whole file is read into memory; a missing file throws here and is reported
                // through OnError with nothing sent.
                byte[] fileData = File.ReadAllBytes(Path.Combine(filePath, fileName));
                byte[] clientData = new byte[12 + fileData.Length + fileNameByte.Length+ fileTypeNameByte.Length];
    
                byte[] fileDataLen = BitConverter.GetBytes(fileData.Length);
                byte[] fileNameSize = BitConverter.GetBytes(fileNameByte.Length);
                // Uses the character count of the type name, which equals its UTF-8 byte count
                // when the name is all ASCII.
                byte[] fileTypeSize = BitConverter.GetBytes(fileType.ToString().Length);
                fileDataLen.CopyTo(clientData, 0);
                fileNameSize.CopyTo(clientData, 4);
                fileTypeSize.CopyTo(clientData, 8);
                fileNameByte.CopyTo(clientData, 12);
                fileTypeNameByte.CopyTo(clientData, 12 + fileNameByte.Length);
                fileData.CopyTo(clientData, 12 + fileNameByte.Length+ fileTypeNameByte.Length);
    
                senderSock.Send(clientData);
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
        /// Same framing without the type fields: an 8-byte header of data length and name length,
        /// then name and data. For a 5-byte name and 100 bytes of data the buffer is 113 bytes,
        /// with data starting at 13.
        /// </summary>
        public void SendFile(string filePath, string fileName)
        {
            try
            {
                byte[] fileNameByte = Encoding.UTF8.GetBytes(fileName);
                byte[] fileData = File.ReadAllBytes(Path.Combine(filePath, fileName));
                byte[] clientData = new byte[8 + fileData.Length + fileNameByte.Length];

                byte[] fileDataLen = BitConverter.GetBytes(fileData.Length);
                byte[] fileNameSize = BitConverter.GetBytes(fileNameByte.Length);
                fileDataLen.CopyTo(clientData, 0);
                fileNameSize.CopyTo(clientData, 4);
                fileNameByte.CopyTo(clientData, 8);
                fileData.CopyTo(clientData, 8 + fileNameByte.Length);

                senderSock.Send(clientData);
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
                // Blocks until the server sends something or closes; a closed connection returns 0
                // bytes and an empty string is reported.
                int bytesRec = senderSock.Receive(bytes);
                string receivedMessage = Encoding.UTF8.GetString(bytes, 0, bytesRec);
                // Keeps reading only while bytes are already waiting, joining each decoded chunk;
                // anything arriving after the buffer drains is not part of this message.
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
                // Shutdown before Close lets pending data go out; calling this before a successful
                // connect throws, and that goes to OnError.
                senderSock.Shutdown(SocketShutdown.Both);
                senderSock.Close();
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
