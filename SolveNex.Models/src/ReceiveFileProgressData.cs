namespace SolveNex.Models
{
    /// <summary>
    /// Progress of one file that EvveRel's FileTransferServer is receiving. Byte counts are long so
    /// that 100 * BytesReceived does not overflow for large files.
    /// </summary>
    public class ReceiveFileProgressData
    {
        public string ReceivingProcessId { get; set; }
        public string FileName { get; set; }
        public long TotalBytes { get; set; }
        public ReceivingFileType FileType { get; set; }
        public long BytesReceived { get; set; }
        public int ProgressPercentage { get; set; }
    }
}
