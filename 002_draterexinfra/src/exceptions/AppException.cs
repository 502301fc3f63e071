using System;

namespace draterex.infra.exceptions
{
    /// <summary>
    /// Base of the program's own exceptions, whose message is shown to the user.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message) : base(message)
        {
        }

        public AppException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
