/*
 * Writes a line to the Windows Application event log under a fixed source, and registers that
 * source first if it does not exist. INFO and DEBUG become Information entries, WARNING a Warning
 * entry, and every other level an Error entry.
 */
using System.Diagnostics;
using draterex.infra.services.logging;

namespace draterex.core.services.logging
{
    class LoggerEventLog
    {
        internal void WriteLineEventLog(string text, LogLevel level)
        {
            var logName = "Application";
            var sourceName = "Dox";
            var catTxt = "ERROR";
            EventLogEntryType type = EventLogEntryType.Error;

            switch (level)
            {
                case LogLevel.INFO:
                case LogLevel.DEBUG:
                    catTxt = level.ToString();
                    type = EventLogEntryType.Information;
                    break;

                case LogLevel.WARNING:
                    catTxt = level.ToString();
                    type = EventLogEntryType.Warning;
                    break;
            }

            if (!EventLog.SourceExists(sourceName))
                EventLog.CreateEventSource(sourceName, logName);

            EventLog.WriteEntry(sourceName, text, type, 0);

        }
    }
}
