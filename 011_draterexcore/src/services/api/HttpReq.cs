/*
 * Synchronous HTTP helpers built on HttpWebRequest. They cover a string GET and an empty-body POST
 * sent with the current Windows credentials, an image download, Basic-auth request building,
 * reading an error body, and an uncached fetch. Several helpers change process-wide
 * ServicePointManager or HttpWebRequest defaults, so calling them affects every later request in
 * the process, not only their own.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using draterex.core.services.logging;
using draterex.infra.services.api.models;

namespace draterex.core.services.api
{
    public static class HttpReq
    {
        /// <summary>
        /// Turns on Expect: 100-continue and restricts the whole process to TLS 1.2 for later
        /// ServicePointManager connections.
        /// </summary>
        public static void DefineHttpReqOptions()
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Returns the body only for 200 OK, and null for other success codes such as 204. Error
        /// statuses raise a WebException, which is logged and rethrown. Passing https as true sets
        /// the process-wide protocol to TLS 1.2, while the 5-second timeout and no-cache policy
        /// apply to this request only.
        /// </summary>
        public static string HttpGetString(this string url, bool https = false)
        {
            ServicePointManager.Expect100Continue = true;
            if (https) ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string data = null;
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Credentials = CredentialCache.DefaultCredentials;
            req.Timeout = 5000;
            var noCachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            req.CachePolicy = noCachePolicy;

            var sw = Stopwatch.StartNew();

            try
            {
                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    if (resp != null && resp.StatusCode == HttpStatusCode.OK)
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            var reader = new StreamReader(stream);
                            data = reader.ReadToEnd();
                            reader.Close();
                        }
                    }
                    resp.Close();
                }
            }
            catch (WebException webEx)
            {
                Log.Error(webEx);
                throw;
            }
            finally
            {
                sw.Stop();
            }

            return data;
        }

        /// <summary>
        /// Sends a POST with an empty body and a 2-second timeout, and returns the body only for
        /// 200 OK. A WebException from an error status or a timeout propagates to the caller.
        /// </summary>
        public static string HttpPost(this string url)
        {
            var req = WebRequest.Create(url);
            req.Method = "POST";
            req.ContentLength = 0;
            req.Credentials = CredentialCache.DefaultCredentials;
            req.Timeout = 2000;

            var sw = Stopwatch.StartNew();

            string data = null;
            using (var resp = req.GetResponse() as HttpWebResponse)
            {
                if (resp != null && resp.StatusCode == HttpStatusCode.OK)
                {
                    using (var stream = resp.GetResponseStream())
                    {
                        var reader = new StreamReader(stream);
                        data = reader.ReadToEnd();
                        reader.Close();
                    }
                }
                resp.Close();
            }
            sw.Stop();
            return data;
        }

        public static Image GetImage(string name, string url)
        {
            Image webPhoto = null;
            if (url.StartsWith("//"))
            {
                url = "http:" + url;
            }

            var req = (HttpWebRequest)WebRequest.Create(url);
            using (var resp = (HttpWebResponse)req.GetResponse())
            {
                using (var stream = resp.GetResponseStream())
                {
                    // The image reads its stream for as long as it lives, so it gets a copy of its own.
                    var buffer = new MemoryStream();
                    stream.CopyTo(buffer);
                    webPhoto = Image.FromStream(buffer);
                }
            }
            return webPhoto;
        }

        /// <summary>
        /// Builds a GET request with a text/xml content type, a fresh cookie container and a Basic
        /// Authorization header made from the credentials.
        /// </summary>
        internal static HttpWebRequest CreateRequest(string URL, Credentials credentials)
        {
            var webRequest = (HttpWebRequest)HttpWebRequest.Create(URL);
            webRequest.ContentType = "text/xml";
            webRequest.Method = "GET";
            webRequest.CookieContainer = new CookieContainer();

            webRequest.Headers.Add("Authorization", "Basic " + EncodeCredentials(credentials));
            return webRequest;
        }

        /// <summary>
        /// Joins the user name and password with a colon and Base64-encodes the UTF-8 bytes, so
        /// "a:b" becomes "YTpi".
        /// </summary>
        internal static string EncodeCredentials(Credentials credentials)
        {
            var merged = credentials.UserName + ":" + credentials.Password;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(merged));
        }

        /// <summary>
        /// Prefers the server's response body over the exception text, so a server error page or
        /// JSON error is returned. When there is no response, such as after a DNS failure, the
        /// innermost exception's message is used instead.
        /// </summary>
        internal static string ReadResponseFromError(WebException error)
        {
            var message = error.GetBaseException().Message;
            if (error.Response != null)
            {
                using (var reader = new StreamReader(error.Response.GetResponseStream()))
                {
                    message = reader.ReadToEnd();
                }
            }
            return message;
        }

        internal static WebResponse GetResponseNoCache(Uri uri)
        {
            // Resets the process-wide default cache policy and then overrides it for this single
            // request with no-cache/no-store. The caller owns the returned response and must close
            // it.
            HttpWebRequest.DefaultCachePolicy
                = new HttpRequestCachePolicy(HttpRequestCacheLevel.Default);

            var req = WebRequest.Create(uri);

            //This allows you to specify different cache policies per request
            var noCachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            req.CachePolicy = noCachePolicy;

            var resp = req.GetResponse();
            Console.WriteLine("IsFromCache? {0}", resp.IsFromCache);

            return resp;
        }
    }
}
