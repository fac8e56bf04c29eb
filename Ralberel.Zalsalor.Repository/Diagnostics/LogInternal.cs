using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace Ralberel.Zalsalor.Repository.Diagnostics
{

    /// <summary>
    /// Internal logging facade writing to daily log files.
    /// </summary>
    internal static class LogInternal
    {
        static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        static bool? m_queryDebugEnabled;

        /// <summary>
        /// This builds the NLog configuration in code and replaces LogManager.Configuration, so any
        /// file-based NLog configuration is overridden once this type is first used.
        /// </summary>
        static LogInternal()
        {
            var loggingConfiguration = new LoggingConfiguration();

            // One file per day, named like 2024-01-31.txt by NLog's shortdate, under LogDir.
            var logFile = Path.Combine(LogDir, "${shortdate}.txt");
            var fileTarget = new FileTarget
            {
                FileName = logFile,
                Layout =
                    new SimpleLayout(
                        "${date:format=HH\\:mm\\:ss.ff}\t${threadid}\t${level}\t${windows-identity}\t${message}\t${exception:format=type,message,method:maxInnerExceptionLevel=5:innerFormat=shortType,message,method }")
            };
            
            // The async wrapper keeps callers from blocking on file I/O. Entries still queued when
            // the process ends can be lost.
            var asyncTargetWrapper = new AsyncTargetWrapper(fileTarget);
            loggingConfiguration.AddTarget("asyncFile", asyncTargetWrapper);

            // Every logger at Debug and above is routed to the file, so the level checks in this
            // class pass for Debug too.
            var asyncTargetWrapperRule = new LoggingRule("*", LogLevel.Debug, asyncTargetWrapper);
            loggingConfiguration.LoggingRules.Add(asyncTargetWrapperRule);

            LogManager.Configuration = loggingConfiguration;
        }

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="text">The text to log.</param>
        public static void Info(string text)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info(text);
            }
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        /// <param name="e">The exception to log.</param>
        public static void Warn(Exception e)
        {
            if (m_logger.IsWarnEnabled)
            {
                m_logger.Warn(e);
            }

            // The stack trace is written as a separate Debug entry after the warning itself.
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(e.StackTrace);
            }
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        /// <param name="text">The text to log</param>
        public static void Warn(string text)
        {
            if (m_logger.IsWarnEnabled)
            {
                m_logger.Warn(text);
            }
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        /// <param name="e">The exception to log.</param>
        public static void Error(Exception e)
        {
            if (m_logger.IsErrorEnabled)
            {
                m_logger.Error(e);
            }

            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(e.StackTrace);
            }
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        /// <param name="text">The text to log.</param>
        public static void Error(string text)
        {
            if (m_logger.IsErrorEnabled)
            {
                m_logger.Error(text);
            }
        }

        /// <summary>
        /// Returns whether debug logging is enabled.
        /// </summary>
        public static bool DebugEnabled
        {
            get
            {
                return m_logger.IsDebugEnabled;
            }
        }
        /// <summary>
        /// Logs debug data.
        /// </summary>
        /// <param name="text">The text to log.</param>
        public static void Debug(string text)
        {
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(text);
            }
        }

        /// <summary>
        /// Gets whether error logging is enabled.
        /// </summary>
        public static bool ErrorEnabled
        {
            get
            {
                return m_logger.IsErrorEnabled;
            }
        }

        /// <summary>
        /// Gets whether info logging is enabled.
        /// </summary>
        public static bool InfoEnabled
        {
            get
            {
                return m_logger.IsInfoEnabled;
            }
        }

        /// <summary>
        /// Gets whether warn logging is enabled.
        /// </summary>
        public static bool WarnEnabled
        {
            get
            {
                return m_logger.IsWarnEnabled;
            }
        }

        /// <summary>
        /// Gets whether query logging is enabled
        /// </summary>
        public static bool QueryDebugEnabled
        {
            get
            {
                if(!m_queryDebugEnabled.HasValue)
                {
                    // This is set to false before the settings are read, so if the settings read
                    // throws, a later call returns false instead of retrying.
                    m_queryDebugEnabled = false; //so if exeption we return this value
                    m_queryDebugEnabled = Properties.Settings.Default.QueryDebugEnabled;
                }
                return m_queryDebugEnabled.Value;
            }
        }

        /// <summary>
        /// Returns the directory in which the basic log is written
        /// </summary>
        public static readonly string LogDir = Environment.ExpandEnvironmentVariables(@"%public%\Ralberel");
    }
}
