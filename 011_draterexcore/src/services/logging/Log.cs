/*
 * Static logging facade over one ILogger created in the static constructor. Each method prefixes
 * the text with the calling member's name, which the compiler fills in through CallerMemberName,
 * and forwards it to the logger's Start, Write or Collect. Debug and DebugValues exist only in
 * DEBUG builds.
 */
using draterex.infra.constants;
using draterex.infra.services.logging;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace draterex.core.services.logging
{
    public static class Log
    {
        private static readonly ILogger logger;

        static Log()
        {
            if (ConstEnv.IsDevApp)
                logger = new LoggerProcess();
            else
                logger = new LoggerProcess();
        }

        public static string LoggerFullFilePath => logger.LogFullFileName;

        private static string format(string callerName, string text)
            => "[" + callerName + "]: " + text;

        public static void Start(string text, [CallerMemberName] string callerName = "")
        {
            logger.Start(format(callerName, text));
        }

        public static void Info(string text, [CallerMemberName] string callerName = "")
        {
            logger.Write(format(callerName, text), LogLevel.INFO);
        }

        /// <summary>
        /// Conditional removes these calls, including the evaluation of their arguments, from
        /// builds without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string text, [CallerMemberName] string callerName = "")
        {
            logger.Write(format(callerName, text), LogLevel.DEBUG);
        }

        [Conditional("DEBUG")]
        public static void DebugValues(params object[] values)
        {
            logger.Write(String.Join(", ", values), LogLevel.DEBUG);
        }

        public static void Collect(string text, string category, LogLevel logLevel = LogLevel.DEBUG)
        {
            logger.Collect(text, category, logLevel);
        }

        /// <summary>
        /// Here the category is the calling member's name; Collect("x", "cat") binds to the other
        /// overload because its second argument is a string.
        /// </summary>
        public static void Collect(string text, LogLevel logLevel = LogLevel.INFO, [CallerMemberName] string callerName = "")
        {
            logger.Collect(text, callerName, logLevel);
        }

        public static void Error(Exception e, bool isFatal = false)
        {
            logger.Write(e, isFatal ? LogLevel.FATAL : LogLevel.ERROR);
        }

        public static void Dispose()
        {
            logger?.Dispose();
        }
    }
}
