using System;
using System.Diagnostics;

namespace draterex.infra.services.logging
{
    /// <summary>
    /// The process log: one file per process, opened by Init. A process that logs before calling
    /// Init (an Office add-in) gets a file named after the process.
    /// </summary>
    public static class Log
    {
        private static readonly LoggerFile logger = new LoggerFile();

        /// <summary>
        /// The file being written, or null before the first Init.
        /// </summary>
        public static string LoggerFullFilePath => logger.LogFullFileName;

        public static void Init(string logFileName)
        {
            logger.Init(logFileName);
        }

        public static void Info(string text)
        {
            Write(text, LogLevel.INFO);
        }

        [Conditional("DEBUG")]
        public static void Debug(string text)
        {
            Write(text, LogLevel.DEBUG);
        }

        public static void Warning(string text)
        {
            Write(text, LogLevel.WARNING);
        }

        public static void Error(string text)
        {
            Write(text, LogLevel.ERROR);
        }

        public static void Error(string text, Exception e)
        {
            Write(text + Environment.NewLine + e, LogLevel.ERROR);
        }

        public static void Error(Exception e, bool isFatal = false)
        {
            Write(e.ToString(), isFatal ? LogLevel.FATAL : LogLevel.ERROR);
        }

        public static void Collect(string text, LogLevel logLevel = LogLevel.INFO)
        {
            Write(text, logLevel);
        }

        public static void Dispose()
        {
            logger.Dispose();
        }

        private static void Write(string text, LogLevel level)
        {
            if (logger.LogFullFileName == null)
            {
                logger.Init(Process.GetCurrentProcess().ProcessName + ".draterex.log");
            }
            logger.Write(text, level);
        }
    }
}
