using System;

namespace draterex.infra.services.logging
{
   /// <summary>
   /// Values are 0 to 4 in declaration order, so reordering changes them.
   /// </summary>
   [Flags]
   public enum LogLevel
   {
      DEBUG,
      INFO,
      WARNING,
      ERROR,
      FATAL
   }
}
