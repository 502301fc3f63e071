/*
 * The core logging contract: a start line, text or exception writes at a level, and categorised
 * collected entries; disposable.
 */
using System;
using draterex.infra.services.logging;

namespace draterex.core.services.logging
{
    interface ILogger : IDisposable
    {
        string LogFullFileName { get; }
        void Start(string text);
        void Write(string text, LogLevel level = LogLevel.INFO);
        void Write(Exception e, LogLevel level = LogLevel.ERROR);
        void Collect(string text, string category, LogLevel logLevel = LogLevel.DEBUG);
    }
}
