/*
 * Outcomes of an API request, where each error value carries user-facing text in its Description;
 * ERROR_EMAIL_NOT_FOUND and ERROR_CREDENTIALS share the same text.
 */
using System.ComponentModel;

namespace draterex.infra.services.api
{
   public enum ApiRequestStatus
   {
      [Description("Internal error.\r\n\r\nTry again later.")]
      ERROR_INTERNAL,
      [Description("Landera server is not accessible.\r\n\r\nTry again later.")]
      ERROR_NETWORK,
      [Description("Invalid credentials.")]
      ERROR_EMAIL_NOT_FOUND,
      [Description("Internal server error.\r\n\r\nTry again later.")]
      ERROR_SERVER,
      [Description("Missing credentials.")]
      ERROR_MISSING_CREDENTIALS,
      [Description("Invalid credentials.")]
      ERROR_CREDENTIALS,
      [Description("Invalid input.")]
      ERROR_DATA_VALIDATION,
      [Description("Invalid server response.\r\n\r\nTry again later.")]
      ERROR_INVALID_RESPONSE,
      [Description("Cancelled by user.")]
      CancelledByUser,
      /// <summary>
      /// SUCCESS is pinned at 200, apart from the other values 0 to 8, and it has no Description.
      /// </summary>
      SUCCESS = 200,
   }
}
