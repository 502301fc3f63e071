/*
 * ILogger that writes timestamped, level-tagged lines to a log file, on the desktop for dev builds
 * and beside the assembly otherwise. Each line opens and closes its own StreamWriter, so nothing
 * stays buffered between calls. Collect writes at once and ignores its category. Start rewrites
 * the file from scratch.
 */
using draterex.infra.constants;
using draterex.infra.services.logging;
using draterex.utils.dynamic;
using System;
using System.IO;
using System.Text;

namespace draterex.core.services.logging
{
    class LoggerFile : ILogger, IDisposable
    {
        private bool initialised = false;
        private readonly string DatetimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public LoggerFile()
        {
            if (ConstEnv.IsDevApp)
                LogFullFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "landera2.log");
            else
                LogFullFileName = Path.Combine(GetType().Assembly.GetAssemblyDir(), "landera2.log");
        }


        public string LogFullFileName { get; private set; }

        /// <summary>
        /// Example output: "yyyy-MM-dd HH:mm:ss.fff [ERROR]: text" filled with the current local
        /// time; an unlisted level gives just ": text".
        /// </summary>
        private string format(string text, LogLevel level = LogLevel.INFO)
        {
            string catTxt;
            switch(level)
            {
                case LogLevel.INFO:
                    catTxt = DateTime.Now.ToString(DatetimeFormat) + " [INFO]";
                    break;
                case LogLevel.DEBUG:
                    catTxt = DateTime.Now.ToString(DatetimeFormat) + " [DEBUG]";
                    break;
                case LogLevel.WARNING:
                    catTxt = DateTime.Now.ToString(DatetimeFormat) + " [WARNING]";
                    break;
                case LogLevel.ERROR:
                    catTxt = DateTime.Now.ToString(DatetimeFormat) + " [ERROR]";
                    break;
                case LogLevel.FATAL:
                    catTxt = DateTime.Now.ToString(DatetimeFormat) + " [FATAL]";
                    break;
                default:
                    catTxt = "";
                    break;
            }

            return catTxt + ": " + text;
        }
        /// <summary>
        /// With append set to false the file is truncated, and the default level tags the line
        /// INFO.
        /// </summary>
        public void Start(string text) => WriteLine(format(text), false);

        public void Collect(string text, string category, LogLevel logLevel = LogLevel.DEBUG)
        {
            Write(text, logLevel);
        }

        public void Write(Exception e, LogLevel level = LogLevel.ERROR)
        {
            // The full ToString text is logged, including the stack trace and inner exceptions.
            Write(e.ToString(), level);
        }

        public void Write(string text, LogLevel level = LogLevel.INFO)
        {
            if (!initialised)
            {
                CreateLogFile();
            }

            WriteLine(format(text, level));
        }

        internal void CreateLogFile()
        {
            // Only the directory is ensured; StreamWriter creates the file on its first write.
            if (!File.Exists(LogFullFileName))
            {
                string logDir = Path.GetDirectoryName(LogFullFileName);
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }
            }
            // This flag is set even when nothing was created, so the check runs once per instance.
            initialised = true;
        }

        internal void WriteLine(string text, bool append = true)
        {
            if (!string.IsNullOrWhiteSpace(text)) //no logging of empty strings
            {
                using (StreamWriter writer = new StreamWriter(LogFullFileName, append, Encoding.UTF8))
                {
                    writer.WriteLine(text);
                }
            }
            else
            {
                // The replacement text is not blank, so this nested call writes one ERROR line and
                // recurses no further.
                Write("empty log message call", LogLevel.ERROR);
            }
        }

        public void Dispose()
        {
        }
    }
}
