/*
 * Wraps one log4net logger behind static methods that write info, warning, error and debug entries
 * to a file rolled by month and by size. Init must run first: it builds the file appender,
 * attaches it through BasicConfigurator and records whether debug entries are wanted. Every
 * LogDebug overload funnels into one method that checks that flag, and Shutdown closes log4net at
 * the end.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using System;
using System.Diagnostics;
using System.IO;

namespace ZALVALIN.CyleNoUtils
{
    public static class Logger
    {
        private static bool IsDebugLoggingEnabled;
        private static readonly ILog log = LogManager.GetLogger(typeof(Logger));

        public static void Init(string logDirectory, string logFileName, bool isDebugLoggingEnabled)
        {
            var patternLayout = new PatternLayout("%date [%thread] %-5level - %message%newline");
            Directory.CreateDirectory(logDirectory);

            // Composite mode rolls the file both when the month in DatePattern changes and when it
            // passes 5MB, keeping up to 10 backups. Threshold Debug lets every level reach the
            // file, so debug entries are filtered only in LogDebug.
            RollingFileAppender roller = new RollingFileAppender
            {
                File = Path.Combine(logDirectory, logFileName),
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                DatePattern = "yyyyMM",
                AppendToFile = true,
                MaxSizeRollBackups = 10,
                MaximumFileSize = "5MB",
                Layout = patternLayout,
                Threshold = Level.Debug,
            };

            // The flag is set before the LogDebug call below, so the start-up debug line appears
            // only when debug logging was requested.
            IsDebugLoggingEnabled = isDebugLoggingEnabled;

            // Options are activated before the appender is handed to BasicConfigurator, which
            // attaches it to the root logger.
            roller.ActivateOptions();
            BasicConfigurator.Configure(roller);

            Log(Environment.NewLine + "****************************** Logger Initialized *************************************");
            LogDebug("Debug logging is on");
        }

        public static void Log(string message)
        {
            log.Info(message);
        }

        public static void LogWarn(string message)
        {
            log.Warn(message);
        }

        public static void LogWarn(Exception ex)
        {
            // The message is empty, so the entry carries only the exception.
            log.Warn(string.Empty, ex);
        }

        public static void LogError(Exception ex)
        {
            log.Error(string.Empty, ex);
        }

        public static void LogError(string message)
        {
            log.Error(message);
        }

        public static void LogError(Exception ex, string message)
        {
            log.Error(message, ex);
        }

        public static void LogDebug(Exception ex)
        {
            LogDebug(ex, string.Empty);
        }

        public static void LogDebug(string message)
        {
            LogDebug(null, message);
        }

        /// <summary>
        /// Both other LogDebug overloads end here. With the flag off nothing is written, and a null
        /// exception selects the message-only Debug call.
        /// </summary>
        public static void LogDebug(Exception ex, string message)
        {
            if (IsDebugLoggingEnabled)
            {
                if (ex != null)
                    log.Debug(message, ex);
                else
                    log.Debug(message);
            }
        }

        public static void Shutdown()
        {
            LoggerManager.Shutdown();
        }

    }
}
