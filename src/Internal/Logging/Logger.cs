using System;
using System.Configuration;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// Appends log lines to &lt;name&gt;.trace.log in the Logging folder; the level is the
    /// appSetting LogLevel.
    /// </summary>
    public class Logger : ILog
    {
        private static readonly string[] Levels = { "DEBUG", "INFO", "WARN", "ERROR", "FATAL" };
        private static readonly string LogFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            @"Zentevik Speech\SpeechExec\Logging");

        private readonly string logFilePath;
        private readonly int level;

        /// <summary>
        /// Creates the Logging folder, which the tool log needs too.
        /// </summary>
        static Logger()
        {
            Directory.CreateDirectory(LogFolder);
        }

        private Logger(string name)
        {
            logFilePath = Path.Combine(LogFolder, name + ".trace.log");
            level = Array.IndexOf(Levels, ConfigurationManager.AppSettings["LogLevel"]);
            if (level < 0)
                level = Array.IndexOf(Levels, "ERROR");
        }

        /// <summary>
        /// Gets the log of the given name.
        /// </summary>
        public static ILog GetLogger(string name)
        {
            return new Logger(name);
        }

        public bool IsDebugEnabled { get { return level <= 0; } }
        public bool IsInfoEnabled { get { return level <= 1; } }
        public bool IsWarnEnabled { get { return level <= 2; } }
        public bool IsErrorEnabled { get { return level <= 3; } }
        public bool IsUsageLogEnabled { get { return IsInfoEnabled; } }

        public void Debug(string message) { Write(0, message); }
        public void Info(string message) { Write(1, message); }
        public void UsageLog(string message) { Write(1, message); }
        public void Warn(string message) { Write(2, message); }
        public void Error(string message) { Write(3, message); }
        public void Fatal(string message) { Write(4, message); }

        /// <summary>
        /// Logs an error to SpeechExec.trace.log, whatever the level.
        /// </summary>
        public static void LogError(string message)
        {
            Append(Path.Combine(LogFolder, "SpeechExec.trace.log"), "ERROR", message);
        }

        /// <summary>
        /// Logs an exception to SpeechExec.trace.log, whatever the level.
        /// </summary>
        public static void LogError(Exception ex)
        {
            LogError(ExceptionManager.ExceptionString(ex));
        }

        private void Write(int messageLevel, string message)
        {
            if (messageLevel >= level)
                Append(logFilePath, Levels[messageLevel], message);
        }

        private static void Append(string filePath, string levelName, string message)
        {
            File.AppendAllText(filePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + levelName + " " + message + Environment.NewLine);
        }
    }
}
