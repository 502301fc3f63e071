/*
 * Application exception that carries an ApiRequestStatus. The status constructor uses the status
 * description as the message unless a message is passed in.
 */
using System;
using System.Net;
using System.Net.Http;
using draterex.utils.dynamic;
using draterex.infra.exceptions;
using draterex.infra.services.api;

namespace draterex.core.services.api
{
    public class ApiRequestException : AppException
    {
        public ApiRequestException(ApiRequestStatus status, string message = null) : base(message ?? status.GetDescription())
        {
            Status = status;
        }

        /// <summary>
        /// Keeps the wrapped exception's message. Status is set to network error only for an
        /// HttpRequestException whose inner WebException is a name-resolution failure; otherwise it
        /// keeps the enum's default value.
        /// </summary>
        public ApiRequestException(Exception ex) : base(ex.Message)
        {
            if (ex is HttpRequestException && ex.InnerException is WebException webException)
            {
                if (webException.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    Status = ApiRequestStatus.ERROR_NETWORK;
                }
            }
        }

        public ApiRequestStatus Status { get; }
    }
}
