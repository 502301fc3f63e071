/*
 * Sends GET and POST requests to a JSON API and unwraps each reply from an envelope that holds an
 * error text and a typed payload. Every call builds its own handler and client, with a 10-second
 * timeout and an optional bearer token. Replies pass through ReadAndTestResponse, which maps HTTP
 * status codes to ApiRequestException statuses. The payload then goes to ValidateData, which runs
 * model validation on it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;
using draterex.core.services.logging;
using draterex.infra.constants;
using draterex.infra.services.api;
using draterex.utils.data;
using draterex.utils.dynamic;
using draterex.utils.serialization;
using draterex.utils.text;

namespace draterex.core.services.api
{
    public static class ApiClient
    {
        /// <summary>
        /// A URL not starting with "http" is treated as relative, so "users/5" becomes the
        /// configured base plus "/api/users/5". HTTPS requests are limited to TLS 1.2, and plain
        /// HTTP requests instead send the current Windows credentials.
        /// </summary>
        public static async Task<T> GetAsync<T>(string url, string token = null)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException(nameof(url));
            if (!url.StartsWith("http", StringComparison.Ordinal))
            {
                url = $"{ConstUrls.LANDERA_API}/api/" + url;
            }
            using (var handler = new HttpClientHandler())
            {
                if (url.StartsWith("https"))
                {
                    handler.SslProtocols = SslProtocols.Tls12;
                }
                else
                {
                    handler.UseDefaultCredentials = true;
                }
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(10);
                    if (token.HasValue())
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    try
                    {
                        var response = await client.GetAsync(url);
                        return await ReadAndTestResponse<T>(response);
                    }
                    catch (HttpRequestException re)
                    {
                        // Only an HttpRequestException is turned into a network-error status. A
                        // client timeout surfaces as a TaskCanceledException and passes through
                        // unchanged.
                        Log.Error(re);
                        throw new ApiRequestException(ApiRequestStatus.ERROR_NETWORK);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same URL, TLS, credential, timeout and token handling as GetAsync. Unlike
        /// GetAsync, every exception here is logged and rethrown as is, so callers see a raw
        /// HttpRequestException rather than a network status.
        /// </summary>
        public static async Task<T> PostAsync<T>(string url, HttpContent httpContent, string token = null)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException(nameof(url));
            if (!url.StartsWith("http", StringComparison.Ordinal))
            {
                url = $"{ConstUrls.LANDERA_API}/api/" + url;
            }
            using (var handler = new HttpClientHandler())
            {
                if (url.StartsWith("https"))
                {
                    handler.SslProtocols = SslProtocols.Tls12;
                }
                else
                {
                    handler.UseDefaultCredentials = true;
                }
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(10);
                    if (token.HasValue())
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    try
                    {
                        var response = await client.PostAsync(url, httpContent);
                        return await ReadAndTestResponse<T>(response);
                    }
                    catch (Exception re)
                    {
                        Log.Error(re);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// On a 2xx status, a blank body or a body that deserializes to null counts as an invalid
        /// response. A non-empty Error in the envelope throws a plain Exception carrying that text,
        /// and this check runs before Data is looked at.
        /// </summary>
        private static async Task<T> ReadAndTestResponse<T>(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                var responseBody = await response.Content.ReadAsStringAsync();
                if (string.IsNullOrWhiteSpace(responseBody))
                {
                    throw new ApiRequestException(ApiRequestStatus.ERROR_INVALID_RESPONSE);
                }
                var apiResponse = JsonUtils.DeserializeJsonString<ApiResponse<T>>(responseBody);
                if (apiResponse == null)
                {
                    throw new ApiRequestException(ApiRequestStatus.ERROR_INVALID_RESPONSE);
                }
                if (apiResponse.Error.HasValue())
                {
                    throw new Exception(apiResponse.Error);
                }
                return ValidateData(apiResponse.Data);
            }
            // The non-success codes map as follows: 401 to credentials, 404 to email-not-found and
            // 400 to data validation. Any other code, such as 403 or 500, maps to server error.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new ApiRequestException(ApiRequestStatus.ERROR_CREDENTIALS);
            }
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new ApiRequestException(ApiRequestStatus.ERROR_EMAIL_NOT_FOUND);
            }
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ApiRequestException(ApiRequestStatus.ERROR_DATA_VALIDATION);
            }
            throw new ApiRequestException(ApiRequestStatus.ERROR_SERVER);
        }

        /// <summary>
        /// Any exception from ValidateModel is logged and replaced by an invalid-response status,
        /// so callers see only the status and not the validation detail.
        /// </summary>
        private static T ValidateData<T>(T data)
        {
            try
            {
                data.ValidateModel();
                return data;
            }
            catch (Exception exception)
            {
                Log.Error(exception);
                throw new ApiRequestException(ApiRequestStatus.ERROR_INVALID_RESPONSE);
            }
        }
    }
}
