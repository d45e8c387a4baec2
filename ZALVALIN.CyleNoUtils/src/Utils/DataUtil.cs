/*
 * Removes the characters the platform rejects, so a name can be used for a folder or a file. For
 * example, GetValidFileName("a:b?c") returns "abc". A null name gives an empty string, because
 * StringBuilder treats null as empty.
 */
using System.IO;
using System.Text;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class DataUtil
    {
        public static string GetValidFolderName(string name)
        {
            // The invalid path characters do not include '\' or '/', so separators survive and a
            // folder name may still span several levels.
            var invalidChars = Path.GetInvalidPathChars();
            StringBuilder sb = new StringBuilder(name);

            foreach (var invalidChar in invalidChars)
            {
                sb.Replace(invalidChar.ToString(), "");
            }

            return sb.ToString();
        }

        public static string GetValidFileName(string name)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(name);

            foreach (var invalidChar in invalidChars)
            {
                sb.Replace(invalidChar.ToString(), "");
            }

            return sb.ToString();
        }
    }
}
