using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool.Tracing
{
    /// <summary>
    /// logger for config tool
    /// 
    /// </summary>
    internal static class ToolLogger
    {
        // log file path
        private static string logFilePath = 
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), 
                @"Zentevik Speech\SpeechExec\Logging\SpeechExecConfigurationTool.log");

        /// <summary>
        /// log a log entry to file
        /// </summary>
        /// <param name="logEntry"></param>
        public static void Log(string logEntry)
        {
            Trace.LogEnter("ToolLogger", "Log", "{0}", logEntry);
            // Appends with a trailing "\n"; the Logging folder must already exist or this throws.
            File.AppendAllText(logFilePath, logEntry + "\n");
        }

        /// <summary>
        /// Clear existing entries in log file
        /// </summary>
        public static void ClearLog()
        {
            Trace.LogEnter("ToolLogger", "ClearLog");
            // Truncates the file to empty, creating it if the folder exists.
            File.WriteAllText(logFilePath, "");
        }
    }
}
