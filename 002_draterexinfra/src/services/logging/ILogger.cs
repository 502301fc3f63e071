/*
 * Internal disposable logger contract: Init takes a file name, Scope is settable, and Info,
 * Warning and Error take a message with params arguments or an exception.
 */
using System;

namespace draterex.infra.services.logging
{
   interface ILogger : IDisposable
   {
      string LogFullFileName { get; }
      string Scope { get; set; }
      void Init(string logFileName);
      void Info(string message, params object[] strs);
      void Warning(string message, params object[] strs);
      void Error(string message, params object[] strs);
      void Error(Exception e);
   }
}
