/*
 * Removes the characters the platform reports as invalid from folder or file names and keeps all
 * others in their order.
 */
using System;
using System.Text;
using System.IO;

namespace CyleNoUtils.Utils
{
    public class DataUtil
    {
        /// <summary>
        /// Removes only invalid path characters, so separators survive and "a|b\c" becomes "ab\c".
        /// A null name yields "".
        /// </summary>
        public static string GetValidFolderName(string name)
        {
            System.Text.StringBuilder sb = new StringBuilder(name);

            foreach (char c in System.IO.Path.GetInvalidPathChars())
                sb.Replace(c.ToString(), "");

            return sb.ToString();
        }

        /// <summary>
        /// File-name rules are stricter: on Windows "a/b:c.txt" becomes "abc.txt".
        /// </summary>
        public static string GetValidFileName(string name)
        {
            System.Text.StringBuilder sb = new StringBuilder(name);

            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                sb.Replace(c.ToString(), "");

            return sb.ToString();
        }
    }
}
