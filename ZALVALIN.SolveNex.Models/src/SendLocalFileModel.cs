/*
 * SendLocalFileModel is a bindable model for choosing a local file and tracking its send. Each of
 * its setters raises PropertyChanged so bound views refresh. SendProgressData is a snapshot of one
 * send's progress, holding recipient lists, byte counters, timing and status.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALVALIN.SolveNex.Models
{
    public class SendLocalFileModel : INotifyPropertyChanged
    {
        private bool sending;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool SENDING { get => sending; set { sending = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SENDING")); } }

        private FileInfo selectedFile;
        /// <summary>
        /// Besides SelectedFile, this setter also announces FileSelected, which is computed, and
        /// SENDING, even though sending itself is not changed here.
        /// </summary>
        public FileInfo SelectedFile { get => selectedFile; set { selectedFile = value ;  PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SelectedFile"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FileSelected"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SENDING")); } }

        /// <summary>
        /// Derived from SelectedFile, so its only change notice comes from the SelectedFile setter;
        /// writing the selectedFile field directly leaves bindings stale.
        /// </summary>
        public bool FileSelected => SelectedFile != null;
        private SendProgressData sendProgress;
        public SendProgressData SendProgress {
            get { return sendProgress; }
            // Notifies only when the whole object is replaced; changing ByteSent on the current
            // SendProgressData raises nothing, since that class has no notifications.
            set { sendProgress = value; PropertyChanged?.Invoke(this , new PropertyChangedEventArgs("SendProgress")); } }

        public event PropertyChangedEventHandler PropertyChanged;

    }
    public class SendProgressData
    {
        public string SendProcessId { get; set; }
        public string SingleObjectId { get; set; }
        public string LOId { get; set; }
        public string FileID { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// The three student lists are null until assigned, because the constructor does not create
        /// them.
        /// </summary>
        public List<string> PendingStudents { get; set; }
        public List<string> ReceivedStudents { get; set; }
        public List<string> FailedStudents { get; set; }

        public int TotalUserCount { get; set; }
        public long TotalByte { get; set; }
        public long ByteSent { get; set; }
        public string ShareType { get; set; }
        public SendType sendType { get; set; }

        public DateTime progressReqTime { get; set; }
        public DateTime progressFinishTime { get; set; }
        public ProgressStatus progressStatus { get; set; }

        /// <summary>
        /// TotalByte starts at 1 instead of 0, so ByteSent / TotalByte evaluates to 0 / 1 = 0
        /// rather than dividing by zero before a real size is set.
        /// </summary>
        public SendProgressData()
        {
            TotalByte = 1;
            ByteSent = 0;
        }
    }
}
