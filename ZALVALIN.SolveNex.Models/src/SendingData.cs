/*
 * SendingData holds the working state of one file send. It has the same identifiers, recipient
 * lists and byte counters as SendProgressData, plus the file bytes, target user names,
 * per-recipient SendingUser entries and three state flags. SendingUser gives one recipient's
 * principal name, IP address and port along with its transfer client.
 */
using System;
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models
{
    public class SendingData
    {
        public string SendProcessId { get; set; }
        public string SingleObjectId { get; set; }
        public string LOId { get; set; }
        public string FileID { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// socketList, like the student lists and userList, is null until assigned.
        /// </summary>
        public List<SendingUser> socketList { get; set; }

        public List<string> PendingStudents { get; set; }
        public List<string> ReceivedStudents { get; set; }
        public List<string> FailedStudents { get; set; }

        public int TotalUserCount { get; set; }
        public long TotalByte { get; set; }
        public long ByteSent { get; set; }
        public string ShareType { get; set; }
        public SendType sendType { get; set; }

        /// <summary>
        /// isSending, isCancelled and isCompleted are independent, and nothing here prevents them
        /// from being true together.
        /// </summary>
        public bool isSending { get; set; }
        public bool isCancelled { get; set; }
        public bool isCompleted { get; set; }
        public byte[] FileData { get; set; }
        public string[] userList { get; set; }
        public DateTime progressReqTime { get; set; }
        public DateTime progressFinishTime { get; set; }
        public ProgressStatus progressStatus { get; set; }

        /// <summary>
        /// TotalByte starts at 1, as in SendProgressData, so progress ratios evaluate to 0 rather
        /// than dividing by zero before the size is known.
        /// </summary>
        public SendingData()
        {
            TotalByte = 1;
            ByteSent = 0;
        }
    }
    public class SendingUser
    {
        public string RecipientPrincipalName { get; set; }
        public string RecipientIPAdress { get; set; }
        public int RecipientPort { get; set; }
        /// <summary>
        /// The recipient's transfer client (EvveRel.FileTransferClient); typed object because
        /// EvveRel builds on ZALVALIN.CyleNoUtils, which builds on this assembly.
        /// </summary>
        public object transferUtil { get; set; }
    }
}
