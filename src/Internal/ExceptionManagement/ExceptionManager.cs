using System;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
    /// <summary>
    /// Turns exceptions into text and publishes them.
    /// </summary>
    public static class ExceptionManager
    {
        /// <summary>
        /// The exception with its type, message, stack trace and inner exceptions.
        /// </summary>
        public static string ExceptionString(Exception exception)
        {
            return exception.ToString();
        }

        /// <summary>
        /// Logs the exception whatever the log level.
        /// </summary>
        public static void Publish(Exception exception)
        {
            Logger.LogError(exception);
        }
    }
}
