using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// True when a file stands at path; false, never a throw, otherwise.
        /// </summary>
        public static bool CommonFastFileExists(string path)
        {
            return File.Exists(path);
        }
    }
}
