/*
 * Wraps one per-assembly ILog in static methods that write only when the logger exists and the
 * matching level is enabled. The static constructor obtains that logger and prepares a banner with
 * the entry assembly name, version and OS. Most write paths first call InnerLogStartupInfo, which
 * emits the banner once, guarded by StartupTimeLogFlag, so it precedes the first message. The
 * error methods fall back to Logger.LogError when the module logger is missing or errors are off;
 * the other levels simply drop the message.
 */
using System;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using System.Security.Permissions;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Speech Exec tracing.
    /// </summary>
    internal class Trace
    {
        /// <summary>
        /// ILog object for the trace.
        /// </summary>
        private static ILog ModuleLogger = null;
        /// <summary>
        /// Stays empty when there is no entry assembly or building the banner throws, so the banner
        /// written later is then empty.
        /// </summary>
        private static string m_sStartupInfo = "";
        static Trace()
        {
            // create a module logger
            Assembly executingAssembly = typeof(Trace).Assembly;
            AssemblyName assemblyName = executingAssembly.GetName();
            // The logger is keyed by this assembly's simple name, so every caller of Trace writes
            // through the same logger.
            ModuleLogger = Logger.GetLogger(assemblyName.Name);

            // GetEntryAssembly returns null when no managed entry point exists, and any exception
            // here is swallowed so the type initializer cannot fail.
            try
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (entryAssembly != null)
                {
                    AssemblyName entryAssemblyName = entryAssembly.GetName();

                    m_sStartupInfo =
                        "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                        "Entry assembly: " + entryAssemblyName.Name + "\n" +
                        "File version  : " + entryAssemblyName.Version.ToString() + "\n" +
                        "OS            : " + Environment.OSVersion.ToString() +
                        "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch
            {
            }
        }

        #region Info
        internal static void Log(string message)
        {
            //Log INFO
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                InnerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        private static void InnerLogStartupInfo()
        {
            // The flag is set before writing, so the banner is attempted at most once even if the
            // write throws; it goes out at Fatal level, not Info.
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
                return;
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            if (ModuleLogger != null)
            {
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }
        }
        #endregion Info

        #region LogUsage
        //LogUsage
        internal static void LogUsage(string message)
        {
            // Usage entries have their own switch and do not trigger the startup banner.
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
            {
                ModuleLogger.UsageLog(message);
            }
        }
        #endregion LogUsage

        #region IsLogEnabled
        internal static bool IsLogEnabled()
        {
            // Reports the Info level only; Debug or Error may be on while this returns false.
            if (ModuleLogger == null || (!ModuleLogger.IsInfoEnabled))
            {
                return false;
            }
            return true;
        }
        #endregion IsLogEnabled

        #region LogWarning
        //LogWarning
        internal static void LogWarning(string message)
        {
            // Warnings skip the startup banner and have no fallback when disabled.
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }
        #endregion LogWarning

        #region LogError
        // Log an error and exception
        internal static void LogError(string message, Exception exception)
        {
            // Writes the message and the formatted exception as two separate error entries.
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                InnerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
            }
            else
                Logger.LogError(message);
        }

        // Log an error
        internal static void LogError(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                InnerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
                Logger.LogError(message);
        }

        /// <summary>
        /// The fallback in LogError still runs when this returns false.
        /// </summary>
        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || (!ModuleLogger.IsErrorEnabled))
            {
                return false;
            }
            return true;
        }

        // Log an exception
        internal static void LogError(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                InnerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
                Logger.LogError(ex);

        }
        #endregion LogError

        #region LogEnter
        // Log an enter trace
        internal static void LogEnter(String ClassName, String functionName, String argumentFormat, params object[] args)
        {
            // A format string that does not match its arguments makes String.Format throw; the
            // empty catch drops that entry instead of breaking the caller.
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                InnerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }

        // Log an enter trace
        internal static void LogEnter(String ClassName, String functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                InnerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        // Log a return trace
        internal static void LogReturn(String ClassName, String functionName, String argumentFormat, params object[] args)
        {
            // Produces the same Class.Method(args) text as LogEnter, so enter and return entries
            // read alike.
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                InnerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }
        #endregion LogEnter

        #region LogDebug
        // Log a debug
        internal static void LogDebug(String format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                InnerLogStartupInfo();
                // With no arguments the format is logged as is, so braces in a plain message never
                // reach String.Format, where they could throw.
                if (args.Length > 0)
                    ModuleLogger.Debug(String.Format(format, args));
                else
                    ModuleLogger.Debug(format);
            }
        }

        // Log an exception
        internal static void LogDebug(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                InnerLogStartupInfo();
                // Uses the same ExceptionManager text as the error overloads, only at Debug level.
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }
        #endregion LogDebug

        #region Publish
        //Publish
        internal static void PublishException(Exception exception)
        {
            // Bypasses the module logger and its level checks entirely.
            ExceptionManager.Publish(exception);
        }
        #endregion Publish
    } // Trace
}
