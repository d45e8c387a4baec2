using SolveNex.Models;
using System.Net.Sockets;

namespace EvveRel
{
    public class FTStateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 1024;

        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];

        // Client socket.
        public Socket workSocket = null;

        // Size of file being received
        public int fileSize = 0;

        // Size of file name being received
        public int fileNameSize = 0;

        public int fileTypeSize = 0;

        // Total bytes received so far
        public int totalReceived = 0;

        // Received file copied to this var array
        public byte[] file;

        // File name of the file received
        public string fileName;

        public ReceivingFileType fileType;

        public string receiveFileProcessId;
    }

    public class FTFile
    {
        public string fileName;
        public ReceivingFileType fileType;
        public byte[] file;
    }

}
