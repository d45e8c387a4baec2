/*
 * Runs a TCP listener that keeps accepting clients and receives one file per connection in the
 * format written by FileTransferClient.SendFile. Init stores the port, StartServer picks a local
 * IPv4 address and binds, and StartListening starts accepting, in that order. Each accepted socket
 * gets its own FTStateObject, which ReceiveCallback fills chunk by chunk until the announced size
 * is reached, then raises messageReceived with an FTFile and closes the connection. Progress for
 * transfers in flight lives in the static ReceiveFileProgressDataList, shared by all instances and
 * guarded by progressLock. Errors are routed through ErrorCallback to OnError.
 */
using System;
using CyleNoUtils = ZALVALIN.CyleNoUtils;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace EvveRel
{
    public class FileTransferServer
    {
        public delegate void SocketReceiveHandler(object sender, FTFile e);
        public delegate void SocketReceiveErrorHandler(object sender, Exception ex);
        public delegate void SocketReceiveStartHandler(object sender, FTStateObject e);

        private SocketPermission permission;
        private Socket sListener;
        private IPEndPoint ipEndPoint;
        private IPAddress ipAddress;
        private int port;
        /// <summary>
        /// Each thread has its own copy, so the value set in one ReceiveCallback run is read back
        /// in that same run; it marks the first callback of a transfer.
        /// </summary>
        [ThreadStatic]
        public static bool newFile = false;
        /// <summary>
        /// Guards creation of the progress list and each add, lookup and removal on it, since
        /// receive callbacks for different clients can run at the same time.
        /// </summary>
        private static readonly object progressLock = new object();
        public static List<SolveNex.Models.ReceiveFileProgressData> ReceiveFileProgressDataList { get; set; }

        public event SocketReceiveHandler messageReceived;
        public event SocketReceiveErrorHandler OnError;
        public event SocketReceiveStartHandler receiveStarted;

        /// <summary>
        /// Must run before StartServer, which binds to the stored port. Demand throws if accepting
        /// TCP connections is not permitted, and that exception reaches the caller.
        /// </summary>
        public void Init(int port)
        {
            this.port = port;
            permission = new SocketPermission(
                          NetworkAccess.Accept,     // Allowed to accept connections 
                          TransportType.Tcp,        // Defines transport types 
                          "",                       // The IP addresses of local host 
                          SocketPermission.AllPorts // Specifies all ports 
                          );
            sListener = null;
            permission.Demand();
        }

        /// <summary>
        /// Start the server on the port given in Init.
        /// Call this function to start the server on your server application.
        /// </summary>
        public IPAddress StartServer()
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in adapters)
            {
                // Only Wi-Fi and Ethernet adapters are considered. The break leaves only the
                // address loop, so a later adapter with a qualifying address replaces one found
                // earlier.
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    foreach (var singleResult in adapter.GetIPProperties().UnicastAddresses)
                    {
                        // Keeps IPv4 addresses whose text does not begin with 169 or 127, which
                        // among others excludes loopback and link-local addresses.
                        if (singleResult.Address.AddressFamily == AddressFamily.InterNetwork && !singleResult.Address.ToString().StartsWith("169") && !singleResult.Address.ToString().StartsWith("127"))
                        {
                            ipAddress = singleResult.Address;
                            CyleNoUtils.Logger.Log("Found Valid ip:" + ipAddress.ToString() + " Adapter:" + adapter.Name);
                            break;
                        }
                    }
                }
            }
            // With no qualifying adapter the socket binds to all interfaces, and IPAddress.Any is
            // what the caller gets back.
            if (ipAddress == null)
            {
                ipAddress = IPAddress.Any;
            }

            ipEndPoint = new IPEndPoint(ipAddress, port);
            sListener = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // Binds but does not listen yet; Bind throws here if the port is already in use.
            sListener.Bind(ipEndPoint);
            return ipAddress;
        }

        /// <summary>
        /// Start waiting for client connection and call the AcceptCallback function when a client connects.
        /// Call this function to start the server on your server application.
        /// </summary>
        public void StartListening()
        {
            try
            {
                // Create the call back for any client connections 
                sListener.Listen(40);
                // Listen(40) sets the pending-connection queue length; the listener is passed as
                // state so AcceptCallback can re-arm itself with it.
                AsyncCallback aCallback = new AsyncCallback(AcceptCallback);
                sListener.BeginAccept(aCallback, sListener);
            }
            catch
            {
                // The original exception is replaced by a new one whose message is just the method
                // name.
                throw new Exception("StartListening");
            }
        }

        /// <summary>
        /// Close server to client connections.
        /// Call this function to stop the server on your server application.
        /// </summary>
        public void StopListening()
        {
            try
            {
                if (sListener != null)
                {
                    sListener.Close();
                }
            }
            catch
            {
                throw new Exception("StopListening");
            }
        }

        /// <summary>
        /// Start the process of the client connection 
        /// </summary>
        public void AcceptCallback(IAsyncResult ar)
        {
            Socket listener = null;
            Socket handler = null;

            try
            {
                // Get the socket that handles the client request
                listener = (Socket)ar.AsyncState;
                try
                {
                    // A SocketException here affects only this client; the inner catch reports it
                    // so the listener still re-arms below.
                    handler = listener.EndAccept(ar);
                    handler.NoDelay = false;

                    //Receiver
                    FTStateObject state = new FTStateObject();
                    state.workSocket = handler;

                    // Starts the receive chain for this connection; ReceiveCallback re-issues
                    // BeginReceive with the same state until the file is complete.
                    handler.BeginReceive(state.buffer, 0, FTStateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                catch (SocketException ex)
                {
                    // One connection failed: report it and keep accepting the others
                    ErrorCallback(ex);
                }


                // Continue listening for clients
                AsyncCallback aCallback = new AsyncCallback(AcceptCallback);
                // Re-arming after each accept keeps the server taking new clients; an exception
                // other than SocketException above skips this and accepting stops.
                listener.BeginAccept(aCallback, listener);
            }
            catch (Exception ex)
            {
                ErrorCallback(ex);
            }
        }


        /// <summary>
        /// Receive data from client and processing them. Received  data is a file.
        /// This function run always automatically when file received. You don't need to call this.
        /// </summary>
        public void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Creates the shared list on first use, under the lock so two simultaneous first
                // callbacks cannot each create one.
                lock (progressLock)
                {
                    if(ReceiveFileProgressDataList==null)
                    {
                        ReceiveFileProgressDataList = new List<SolveNex.Models.ReceiveFileProgressData>();
                    }
                }
                FTStateObject state = (FTStateObject)ar.AsyncState;
                Socket handler = state.workSocket;

                // Read data from the client socket. 
                int bytesRead = handler.EndReceive(ar);

                if (bytesRead > 0)
                {
                    var fileProgressData = new SolveNex.Models.ReceiveFileProgressData();
                    lock (progressLock)
                    {
                        // The first callback of a connection has no process id yet, so it creates
                        // and registers a progress record; later callbacks find theirs by the id
                        // stored in the state object.
                        if(state.receiveFileProcessId!=null)
                        {
                            fileProgressData = ReceiveFileProgressDataList.Where(pd => pd.ReceivingProcessId == state.receiveFileProcessId).FirstOrDefault();
                            newFile = false;
                        }
                        else
                        {
                            fileProgressData.ReceivingProcessId = Guid.NewGuid().ToString().Replace("-", "");
                            state.receiveFileProcessId = fileProgressData.ReceivingProcessId;
                            ReceiveFileProgressDataList.Add(fileProgressData);
                            newFile = true;
                        }
                    }

                    // fileSize stays 0 until the header is parsed, so this branch handles the
                    // first chunk, which must hold the whole header and name.
                    if (state.fileSize == 0)
                    {
                        state.fileSize = BitConverter.ToInt32(state.buffer, 0);
                        state.fileNameSize = BitConverter.ToInt32(state.buffer, 4);
                        state.fileTypeSize = BitConverter.ToInt32(state.buffer, 8);
                        int offset = 0;
                        try
                        {
                            // Tries the 12-byte layout with a type first; if extracting the
                            // strings throws, the catch falls back to the 8-byte layout. A type
                            // name that does not parse leaves fileType at its default value.
                            Enum.TryParse(Encoding.UTF8.GetString(state.buffer, 12 + state.fileNameSize, state.fileTypeSize), out state.fileType);
                            state.fileName = Encoding.UTF8.GetString(state.buffer, 12, state.fileNameSize); 
                            offset = 12 + state.fileNameSize + state.fileTypeSize;
                        }
                        catch
                        {
                            state.fileName = Encoding.UTF8.GetString(state.buffer, 8, state.fileNameSize);
                            offset = 8 + state.fileNameSize;
                        }

                        if(newFile)
                        {
                            fileProgressData.FileName = state.fileName;
                            fileProgressData.TotalBytes = state.fileSize;
                            fileProgressData.FileType = state.fileType;
                            fileProgressData.BytesReceived = 0;
                            fileProgressData.ProgressPercentage = 0;
                            if (receiveStarted != null)
                            {
                                receiveStarted(this, state);
                            }
                            CyleNoUtils.Logger.Log("File is started to receive. File name: " + fileProgressData.FileName);
                            CyleNoUtils.Logger.Log("Total bytes to receive: " + fileProgressData.TotalBytes);
                        }
                   
                        // Sizes the array to the file bytes in this first chunk, capped at
                        // fileSize. With a 22-byte header part and a 1024-byte read, it holds 1002
                        // bytes and totalReceived becomes 1002.
                        state.file = new byte[Math.Min(state.fileSize, Math.Max(bytesRead - offset, 0))];
                        state.buffer.Skip(offset).Take(bytesRead - offset).ToArray().CopyTo(state.file, 0);
                        state.totalReceived += bytesRead - offset;
                    }
                    else
                    {
                        // Later chunks are pure file data, appended at totalReceived after growing
                        // the array if needed.
                        byte[] tempStore = state.buffer.Take(bytesRead).ToArray();
                        EnsureFileCapacity(state, state.totalReceived + bytesRead);
                        tempStore.CopyTo(state.file, state.totalReceived);
                        state.totalReceived += bytesRead;
                        fileProgressData.BytesReceived = state.totalReceived;
                        // Integer percentage truncated toward zero: 2026 of 5000 bytes gives
                        // 202600 / 5000 = 40.
                        fileProgressData.ProgressPercentage = Convert.ToInt32((100 * fileProgressData.BytesReceived) / fileProgressData.TotalBytes);
                        CyleNoUtils.Logger.LogDebug("Downloaded Bytes: " + fileProgressData.BytesReceived);
                        CyleNoUtils.Logger.LogDebug("Download Percentage: " + fileProgressData.ProgressPercentage);
                    }

                    // Completion is judged by the announced size, not by the client closing; the
                    // record is removed and the id reset before listeners are told.
                    if (state.totalReceived >= state.fileSize)
                    {
                        FTFile objFile = new FTFile();
                        objFile.file = state.file;
                        objFile.fileType = state.fileType;
                        objFile.fileName = state.fileName;
                        lock (progressLock)
                        {
                            if (ReceiveFileProgressDataList.Contains(fileProgressData))
                            {
                                ReceiveFileProgressDataList.Remove(fileProgressData);
                                state.receiveFileProcessId = null;
                                newFile = true;
                            }
                        }
                        if (messageReceived != null)
                        {
                            messageReceived(this, objFile);
                        }
                        handler.Close();
                    }
                    else
                    {
                        // Reuses the same buffer; its bytes were copied out above before the next
                        // read overwrites them.
                        handler.BeginReceive(state.buffer, 0, FTStateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                    }
                }
                else
                {
                    // The client closed the connection; whatever was received is delivered as is,
                    // so file and fileName are null if no data ever arrived.
                    FTFile objFile = new FTFile();
                    objFile.file = state.file;
                    objFile.fileName = state.fileName;
                    objFile.fileType = state.fileType;
                    if (messageReceived != null)
                    {
                        messageReceived(this, objFile);
                    }
                    handler.Close();
                }
            }
            catch (Exception ex)
            {
                // After an error no further BeginReceive is issued, so that connection's transfer
                // stops here.
                CyleNoUtils.Logger.LogError(ex);
                ErrorCallback(ex);
            }
        }

        /// <summary>
        /// Grows the receive array as data arrives, up to the announced file size.
        /// </summary>
        private static void EnsureFileCapacity(FTStateObject state, int required)
        {
            // Nothing to do when the array already fits or has reached fileSize; otherwise it at
            // least doubles, capped at fileSize. With fileSize 5000 and 1002 bytes held, a need
            // for 2026 grows to 2026, then 3050 grows to 4052, then 4074 grows to 5000.
            if (required <= state.file.Length || state.file.Length >= state.fileSize)
            {
                return;
            }
            // Computing in long keeps the doubling from overflowing int before the cap is applied.
            long grown = Math.Max(required, (long)state.file.Length * 2);
            int newLength = (int)Math.Min(state.fileSize, grown);
            Array.Resize(ref state.file, newLength);
        }

        /// <summary>
        /// Completes an asynchronous send to a client.
        /// </summary>
        public void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Expects the client socket as the async state, so any BeginSend using this
                // callback must pass it.
                Socket handler = (Socket)ar.AsyncState;
                int bytesSent = handler.EndSend(ar);
                Console.WriteLine("Sent {0} bytes to Client", bytesSent);
            }
            catch (Exception ex)
            {
                ErrorCallback(ex);
            }
        }

        /// <summary>
        /// All errors are returned with this method.
        /// Last method call when error found. You don't need to call this.
        /// </summary>
        public void ErrorCallback(Exception ex)
        {
            // The sender passed is this server; with no subscribers the error is dropped.
            if (OnError != null)
            {
                OnError(this, ex);
            }
        }
    }
}
