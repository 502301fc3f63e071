using System;
using draterex.infra.services.logging;
using ProcessLog = draterex.infra.services.logging.Log;

namespace draterex.core.services.logging
{
    /// <summary>
    /// Writes the core callers' lines into the process log (draterex.infra.services.logging.Log),
    /// so a process keeps one log file and "Show log" shows them too.
    /// </summary>
    class LoggerProcess : ILogger
    {
        public string LogFullFileName => ProcessLog.LoggerFullFilePath;

        public void Start(string text) => ProcessLog.Info(text);

        public void Write(string text, LogLevel level = LogLevel.INFO) => ProcessLog.Collect(text, level);

        public void Write(Exception e, LogLevel level = LogLevel.ERROR) => ProcessLog.Collect(e.ToString(), level);

        public void Collect(string text, string category, LogLevel logLevel = LogLevel.DEBUG) => ProcessLog.Collect(text, logLevel);

        public void Dispose() { }
    }
}
