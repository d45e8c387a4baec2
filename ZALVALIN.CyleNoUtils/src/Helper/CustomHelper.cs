/*
 * Copies progress records and arbitrary objects, converts between a list and a '|'-joined string,
 * wraps a string in a readable stream, scales byte counts to kilobytes and measures a file's real
 * space on disk through two Win32 calls. The helpers keep no state and none calls another, so each
 * can be used alone and in any order.
 */
using ZALVALIN.SolveNex.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZALVALIN.CyleNoUtils.Helper
{
    public static class CustomHelper
    {
        /// <summary>
        /// Each student list is rebuilt as a new list, so later changes to one object's lists do
        /// not show in the other. A null source list becomes an empty list.
        /// </summary>
        public static ZALVALIN.SolveNex.Models.SendProgressData Copy(SendingData prm)
        {
            SendProgressData result = new SendProgressData();
            result.SendProcessId = prm.SendProcessId;
            result.SingleObjectId = prm.SingleObjectId;
            result.LOId = prm.LOId;
            result.FileID = prm.FileID;
            result.FileName = prm.FileName;

            result.PendingStudents = new List<string>();
            if (prm.PendingStudents != null)
            {
                foreach (String temp in prm.PendingStudents)
                {
                    result.PendingStudents.Add(temp);
                }
            }


            result.ReceivedStudents = new List<string>();
            if (prm.ReceivedStudents != null)
            {
                foreach (String temp in prm.ReceivedStudents)
                {
                    result.ReceivedStudents.Add(temp);
                }
            }
            
            result.FailedStudents = new List<string>();
            if (prm.FailedStudents != null)
            {
                foreach (String temp in prm.FailedStudents)
                {
                    result.FailedStudents.Add(temp);
                }
            }

            result.TotalUserCount = prm.TotalUserCount;
            result.TotalByte = prm.TotalByte;
            result.ByteSent = prm.ByteSent;
            result.ShareType = prm.ShareType;
            result.sendType = prm.sendType;

            result.progressReqTime = prm.progressReqTime;
            result.progressFinishTime = prm.progressFinishTime;
            result.progressStatus = prm.progressStatus;
            
            return result; 
        }

        /// <summary>
        /// Copies each public field and property of src onto the same-named member of dst, found on
        /// the runtime types, so the two types need not be related. Values are assigned as-is. A
        /// namesake of an incompatible type, or one without a setter, makes SetValue throw
        /// mid-copy.
        /// </summary>
        public static void DuckCopyShallow(this object dst, object src)
        {
            var srcType = src.GetType();
            var dstType = dst.GetType();
            foreach (var field in srcType.GetFields())
            {
                var dstField = dstType.GetField(field.Name);
                if (dstField != null)
                    dstField.SetValue(dst, field.GetValue(src));
            }

            foreach (var prop in srcType.GetProperties())
            {
                var dstProp = dstType.GetProperty(prop.Name);
                if (dstProp != null)
                    dstProp.SetValue(dst, prop.GetValue(src, null), null);
            }
        }

        /// <summary>
        /// ["a", "b"] builds "a|b|", then the last separator is cut, giving "a|b"; an empty list
        /// gives an empty string.
        /// </summary>
        public static String ApplicationListToString(List<String> _list)
        {
            String result = String.Empty;
            foreach (String item in _list)
            {
                result += item + "|";
            }
            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
            }
            return result;

        }
        /// <summary>
        /// An empty string yields a one-item list holding an empty string, and any item that
        /// contained '|' comes back split.
        /// </summary>
        public static List<String> StringToApplicationList(String _list)
        {
            return _list.Split(new Char[] { '|' }).ToList();
        }
        /// <summary>
        /// The writer is flushed but not disposed, since disposing it would close the wrapped
        /// stream. The position is reset so reading starts at the first byte. The caller disposes
        /// the stream.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
        /// <summary>
        /// The cast truncates: 1536 bytes gives 1.5 and then 1, and anything under 1024 bytes gives
        /// 0.
        /// </summary>
        public static long ConvertToKB(object value)
        {
            double bytesSent = 0d;
            try
            {
                // Unboxing needs a boxed long, else it throws and 0 is returned.
                bytesSent = ((long)value) / 1024.0;
            }
            catch (Exception)
            {
            }
            return (long)bytesSent;

        }

        #region 실제 디스크 용량 기준 파일 크기 가져오기
        [DllImport("kernel32.dll", SetLastError = true, PreserveSig = true)]
        static extern int GetDiskFreeSpaceW([In, MarshalAs(UnmanagedType.LPWStr)] string lpRootPathName, out uint
           lpSectorsPerCluster, out uint lpBytesPerSector, out uint lpNumberOfFreeClusters, out uint
           lpTotalNumberOfClusters);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetCompressedFileSizeW([In, MarshalAs(UnmanagedType.LPWStr)] string lpFileName,
   [Out, MarshalAs(UnmanagedType.U4)] out uint lpFileSizeHigh);
        /// <summary>
        /// Takes the size reported by GetCompressedFileSizeW, which reflects compression, and
        /// rounds it up to whole clusters of the volume found from the root of the file's
        /// directory.
        /// </summary>
        public static long GetFileSizeOnDisk(string file)
        {
            FileInfo info = new FileInfo(file);
            uint dummy, sectorsPerCluster, bytesPerSector;
            int result = GetDiskFreeSpaceW(info.Directory.Root.FullName, out sectorsPerCluster, out bytesPerSector, out dummy, out dummy);
            if (result == 0) throw new Win32Exception();
            uint clusterSize = sectorsPerCluster * bytesPerSector;
            uint hosize;
            uint losize = GetCompressedFileSizeW(file, out hosize);
            // 0xFFFFFFFF can also be a valid low half, so it means failure only together with a
            // nonzero last error, which SetLastError on the import makes readable.
            if (losize == 0xFFFFFFFF && Marshal.GetLastWin32Error() != 0) throw new Win32Exception();
            long size;
            size = (long)hosize << 32 | losize;
            // Ceiling division: with 4096-byte clusters, 5000 bytes gives (5000 + 4095) / 4096 = 2
            // clusters, so 8192; an empty file gives 0.
            return ((size + clusterSize - 1) / clusterSize) * clusterSize;
        }
        #endregion
    }
}
