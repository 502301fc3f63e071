/*
 * Wraps JSON API calls over HttpClient with one token-refresh retry. GetAsync and PostAsync call
 * their Internal counterparts, which resolve relative paths, build a fresh handler and client per
 * call, and hand the response to ReadAndTestResponse. A 401 there becomes
 * UnauthorizedAccessException, which the public method catches; it then runs RefreshTokenAsync and
 * retries once with the token re-read from RegLanderaAuth. RefreshTokenAsync is serialised by a
 * static semaphore and stores the new tokens and expiry through UpdateTokens.
 */
using draterex.infra.constants;
using draterex.infra.services.reg;
using draterex.utils.dynamic;
using draterex.utils.data;
using draterex.utils.serialization;
using draterex.utils.text;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;

namespace draterex.infra.services.api
{
    /// <summary>
    /// Exception tagged with an ApiRequestStatus; when no message is given, the status's
    /// description becomes the message.
    /// </summary>
    public class ApiRequestException : infra.exceptions.AppException
    {
        public ApiRequestStatus Status { get; }

        public ApiRequestException(ApiRequestStatus status, string message = null)
        : base(message ?? status.GetDescription())
        {
            this.Status = status;
        }

        /// <summary>
        /// Keeps the wrapped exception's message. Status becomes ERROR_NETWORK only for an
        /// HttpRequestException whose inner WebException reports a name resolution failure;
        /// otherwise it stays at the enum's default value.
        /// </summary>
        public ApiRequestException(Exception ex) : base(ex.Message)
        {
            if (ex is HttpRequestException && ex.InnerException is WebException webException)
            {
                if (webException.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    this.Status = ApiRequestStatus.ERROR_NETWORK;
                }
            }
        }
    }

    public static class ApiClient
    {
        /// <summary>
        /// Lets only one refresh run at a time across all callers in the process; isRefreshing is
        /// set and cleared only while this semaphore is held.
        /// </summary>
        private static readonly SemaphoreSlim refreshTokenLock = new SemaphoreSlim(1, 1);
        private static bool isRefreshing = false;

        /// <summary>
        /// Sends GET request with automatic token refresh on 401
        /// </summary>
        public static async Task<T> GetAsync<T>(string url, string token = null)
        {
            // Exactly one retry: a second 401 from the retried call is thrown from inside the
            // catch block, so it propagates to the caller.
            try
            {
                return await GetAsyncInternal<T>(url, token);
            }
            catch (UnauthorizedAccessException)
            {
                // Try to refresh token and retry
                var refreshToken = GetRefreshToken();
                // Without a stored refresh token, or when the refresh returns false, the bare
                // throw below rethrows the original UnauthorizedAccessException with its stack
                // trace.
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    var refreshed = await RefreshTokenAsync(refreshToken);
                    if (refreshed)
                    {
                        // Get the new token after refresh
                        var newToken = GetCurrentToken();
                        // The retry ignores the caller's token argument and uses whatever
                        // RefreshTokenAsync stored.
                        return await GetAsyncInternal<T>(url, newToken);
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Internal GET method without retry logic
        /// </summary>
        private static async Task<T> GetAsyncInternal<T>(string url, string token = null)
        {
            // A null or empty url fails at once, before any handler or client is created.
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException(nameof(url));
            
            // The prefix test is ordinal, so a path like "users/me" becomes
            // "{LANDERA_SITE}/api/users/me".
            if (!url.StartsWith("http", StringComparison.Ordinal))
            {
                // Relative GET paths resolve against LANDERA_SITE, while POST uses LANDERA_API;
                // both default to the same host.
                url = $"{ConstUrls.LANDERA_SITE}/api/{url}";
            }

            using (var handler = new HttpClientHandler())
            {
                // TLS 1.2 is pinned only for https; plain http instead sends the current Windows
                // user's default credentials.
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
                    // Each call gets a 10-second limit. A timeout from HttpClient surfaces as
                    // TaskCanceledException, which the catch below does not convert.
                    client.Timeout = TimeSpan.FromSeconds(10);
                    
                    // When HasValue is false no Authorization header is set, so the request goes
                    // out without a bearer token.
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
                        // Only transport failures land here. UnauthorizedAccessException and the
                        // other exceptions from ReadAndTestResponse pass through untouched, which
                        // GetAsync relies on for its retry.
                        logging.Log.Error(re);
                        // The original HttpRequestException is logged but not attached to the new
                        // exception.
                        throw new ApiRequestException(ApiRequestStatus.ERROR_NETWORK);
                    }
                }
            }
        }

        /// <summary>
        /// Sends POST request with automatic token refresh on 401
        /// </summary>
        public static async Task<T> PostAsync<T>(string url, HttpContent httpContent, string token = null)
        {
            // Sending disposes the content, so a retry posts a copy of the body read beforehand.
            var body = await httpContent.ReadAsByteArrayAsync();
            try
            {
                return await PostAsyncInternal<T>(url, httpContent, token);
            }
            catch (UnauthorizedAccessException)
            {
                // Try to refresh token and retry
                var refreshToken = GetRefreshToken();
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    var refreshed = await RefreshTokenAsync(refreshToken);
                    if (refreshed)
                    {
                        // Get the new token after refresh
                        var newToken = GetCurrentToken();
                        // Rebuilds the body from the buffered bytes and copies every content
                        // header, such as Content-Type, without validation, so the values pass as
                        // they were.
                        var retryContent = new ByteArrayContent(body);
                        foreach (var header in httpContent.Headers) retryContent.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        return await PostAsyncInternal<T>(url, retryContent, newToken);
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Internal POST method without retry logic
        /// </summary>
        private static async Task<T> PostAsyncInternal<T>(string url, HttpContent httpContent, string token = null)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException(nameof(url));
            
            // Relative POST paths resolve against LANDERA_API, so "orders" becomes
            // "{LANDERA_API}/api/orders".
            if (!url.StartsWith("http", StringComparison.Ordinal))
            {
                url = $"{ConstUrls.LANDERA_API}/api/{url}";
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
                        // Unlike the GET path, every failure, including transport errors and the
                        // 401 signal, is logged and rethrown unchanged. PostAsync callers
                        // therefore see a raw HttpRequestException rather than
                        // ApiRequestException(ERROR_NETWORK).
                        logging.Log.Error(re);
                        throw; // Re-throw to propagate the exception
                    }
                }
            }
        }

        /// <summary>
        /// Turns a response into Data or an exception, reading the body first so it serves both
        /// branches. On 2xx, a blank body throws "auth_response_empty" and a null envelope throws
        /// "auth_response_invalid". An envelope with Error throws that text; otherwise Data goes
        /// through ValidateData.
        /// </summary>
        private static async Task<T> ReadAndTestResponse<T>(HttpResponseMessage response)
        {
            string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            if (response.IsSuccessStatusCode)
            {
                // Handle empty response
                if (string.IsNullOrWhiteSpace(responseBody)) throw new Exception("auth_response_empty");

                var apiResponse = responseBody.DeserializeJsonString<ApiResponse<T>>();
                if (apiResponse == null) throw new Exception("auth_response_invalid");
                if (apiResponse.Error.HasValue()) throw new Exception(apiResponse.Error);

                return ValidateData(apiResponse.Data);
            }

            // Handle 401 Unauthorized - token expired or invalid
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // 401 is tested before any error body is parsed, so its body is ignored. This
                // dedicated exception type is what GetAsync and PostAsync catch to trigger a
                // refresh.
                throw new UnauthorizedAccessException("Token expired or invalid");
            }

            // Error handling
            if (!string.IsNullOrWhiteSpace(responseBody))
            {
                // Other failing statuses prefer the server's own text: a 500 whose envelope has
                // Error = "quota" throws Exception("quota"). With no usable text the call ends in
                // ApiRequestException(ERROR_SERVER).
                var apiResponse = responseBody.DeserializeJsonString<ApiResponse<T>>();
                if (apiResponse != null && apiResponse.Error.HasValue()) throw new Exception(apiResponse.Error);
            }

            throw new ApiRequestException(ApiRequestStatus.ERROR_SERVER);
        }

        /// <summary>
        /// Runs ValidateModel on the payload; any exception it throws is logged and replaced by
        /// ApiRequestException(ERROR_INVALID_RESPONSE), so callers see one status for malformed
        /// data.
        /// </summary>
        private static T ValidateData<T>(T data)
        {
            try
            {
                data.ValidateModel();
                return data;
            }
            catch (Exception ex)
            {
                logging.Log.Error(ex);
                throw new ApiRequestException(ApiRequestStatus.ERROR_INVALID_RESPONSE);
            }
        }

        /// <summary>
        /// Attempts to refresh the token using the refresh token
        /// </summary>
        /// <returns>True if token was successfully refreshed</returns>
        public static async Task<bool> RefreshTokenAsync(string refreshToken)
        {
            // A null or empty refresh token returns false without touching the semaphore.
            if (string.IsNullOrEmpty(refreshToken)) return false;

            // Concurrent callers queue here, and each proceeds only after the previous refresh has
            // finished and released the semaphore.
            await refreshTokenLock.WaitAsync();
            try
            {
                // Double-check pattern to prevent multiple simultaneous refresh attempts
                if (isRefreshing) return false;
                isRefreshing = true;

                // The refresh endpoint is always built from LANDERA_SITE and called without an
                // Authorization header. It bypasses GetAsyncInternal and PostAsyncInternal, so a
                // 401 here cannot start another refresh.
                string url = $"{ConstUrls.LANDERA_SITE}/api/auth/refresh";
                
                // Build JSON request body
                string json = "{\"refreshToken\":\"" + refreshToken + "\"}";
                var httpContent = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                using (var handler = new HttpClientHandler())
                {
                    // Unlike the other two calls, plain http here does not enable default
                    // credentials.
                    if (url.StartsWith("https"))
                    {
                        handler.SslProtocols = SslProtocols.Tls12;
                    }

                    using (var client = new HttpClient(handler))
                    {
                        client.Timeout = TimeSpan.FromSeconds(10);

                        try
                        {
                            var response = await client.PostAsync(url, httpContent);
                            var responseBody = await response.Content.ReadAsStringAsync();

                            // Only a 2xx whose Data holds a non-empty Token counts as success; any
                            // other status, a missing Data or an empty token falls through to
                            // return false.
                            if (response.IsSuccessStatusCode)
                            {
                                var apiResponse = responseBody.DeserializeJsonString<ApiResponse<RefreshTokenData>>();
                                if (apiResponse != null && apiResponse.Data != null)
                                {
                                    string newToken = apiResponse.Data.Token;
                                    string newRefreshToken = apiResponse.Data.RefreshToken;
                                    int expiresIn = apiResponse.Data.ExpiresIn;

                                    if (!string.IsNullOrEmpty(newToken))
                                    {
                                        // Storage errors are caught and logged inside
                                        // UpdateTokens, so true is returned once a token has
                                        // arrived.
                                        UpdateTokens(newToken, newRefreshToken, expiresIn);
                                        return true;
                                    }
                                }
                            }

                            return false;
                        }
                        catch (Exception e)
                        {
                            // Network errors, timeouts and deserialisation failures are logged and
                            // reported as false, never thrown, so the caller goes on to rethrow
                            // its original 401.
                            logging.Log.Error(e);
                            return false;
                        }
                    }
                }
            }
            finally
            {
                // Cleared before the semaphore is released, so the next waiter starts with
                // isRefreshing false.
                isRefreshing = false;
                refreshTokenLock.Release();
            }
        }

        /// <summary>
        /// Updates the stored tokens in registry
        /// </summary>
        private static void UpdateTokens(string newToken, string newRefreshToken, int expiresIn = 0)
        {
            try
            {
                // The access token is always overwritten. The refresh token is kept when the
                // server sends none. Expiry is recorded only for a positive expiresIn: 3600 sets
                // it one hour from now in UTC via TokenManager.
                RegLanderaAuth.Token = newToken;
                if (!string.IsNullOrEmpty(newRefreshToken))
                {
                    RegLanderaAuth.TokenRefresh = newRefreshToken;
                }
                if (expiresIn > 0)
                {
                    TokenManager.SetTokenExpiration(expiresIn);
                }
            }
            catch (Exception e)
            {
                logging.Log.Error(e);
            }
        }

        /// <summary>
        /// Gets the current token from storage
        /// </summary>
        private static string GetCurrentToken()
        {
            // Registry read failures are logged and yield null, in which case the retry sends no
            // Authorization header.
            try
            {
                return RegLanderaAuth.Token;
            }
            catch (Exception e)
            {
                logging.Log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the refresh token from storage
        /// </summary>
        private static string GetRefreshToken()
        {
            // A null result makes GetAsync and PostAsync skip the refresh and rethrow the 401.
            try
            {
                return RegLanderaAuth.TokenRefresh;
            }
            catch (Exception e)
            {
                logging.Log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Model for refresh token response
        /// </summary>
        private class RefreshTokenData
        {
            /// <summary>
            /// Shape of Data in the refresh response; ExpiresIn is a count of seconds, passed on to
            /// TokenManager.SetTokenExpiration.
            /// </summary>
            public string Token { get; set; }
            public string RefreshToken { get; set; }
            public int ExpiresIn { get; set; }
        }
    }
}
