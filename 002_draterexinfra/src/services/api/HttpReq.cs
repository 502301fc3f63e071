/*
 * Synchronous HttpWebRequest helpers: a string GET and an empty POST with the Windows user's
 * default credentials, an image download, Basic-auth request creation, reading an error response
 * body, and a cache-bypassing fetch. Several helpers change process-wide ServicePointManager or
 * cache settings, which then apply to every later HttpWebRequest in the process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using draterex.infra.services.api.models;

namespace draterex.infra.services.api
{
	public static class HttpReq
	{
		public static void DefineHttpReqOptions()
		{
			// These settings are process-wide and affect every later connection; SecurityProtocol
			// is replaced, not extended, so only TLS 1.2 is offered afterwards.
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}

		public static string HttpGetString(this string url, bool https = false)
		{
			ServicePointManager.Expect100Continue = true;
			// With https true the same global TLS 1.2 setting is applied; with false the current
			// protocol setting is left as it is.
			if (https)
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			string data = null;

			var req = (HttpWebRequest)WebRequest.Create(url);
			req.Credentials = CredentialCache.DefaultCredentials;
			// A 5-second timeout and no caching, so every call reaches the server.
			req.Timeout = 5000;
			req.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);

			var watch = Stopwatch.StartNew();

			try
			{
				using (var response = req.GetResponse() as HttpWebResponse)
				{
					// GetResponse throws WebException for 4xx and 5xx statuses, which is logged
					// and rethrown below; other non-200 success statuses, such as 204, return
					// null.
					if (response?.StatusCode == HttpStatusCode.OK)
					{
						using (var stream = response.GetResponseStream())
						{
							var reader = new StreamReader(stream);
							data = reader.ReadToEnd();
							reader.Close();
						}
					}

					response.Close();
				}
			}
			catch (WebException e)
			{
				logging.Log.Error(e);
				throw;
			}
			finally
			{
				watch.Stop();
			}

			return data;
		}

		public static string HttpPost(this string url)
		{
			var request = WebRequest.Create(url);
			request.Method = "POST";
			request.ContentLength = 0;
			request.Credentials = CredentialCache.DefaultCredentials;
			// 2-second timeout; unlike HttpGetString, a WebException here is neither caught nor
			// logged.
			request.Timeout = 2000;

			var watch = Stopwatch.StartNew();
			var data = default(string);

			using (var response = request.GetResponse() as HttpWebResponse)
			{
				if (response?.StatusCode == HttpStatusCode.OK)
				{
					using (var stream = response.GetResponseStream())
					{
						var reader = new StreamReader(stream);
						data = reader.ReadToEnd();
						reader.Close();
					}
				}

				response.Close();
			}

			watch.Stop();
			return data;
		}

		public static Image GetImage(string name, string url)
		{
			Image img = null;
			if (url.StartsWith("//"))
			{
				url = "http:" + url;
			}

			var req = (HttpWebRequest)WebRequest.Create(url);
			using (var response = (HttpWebResponse)req.GetResponse())
			{
				using (var stream = response.GetResponseStream())
				{
					// The image reads its stream for as long as it lives, so it gets a copy of its own.
					var buffer = new MemoryStream();
					stream.CopyTo(buffer);
					img = Image.FromStream(buffer);
				}
			}

			return img;
		}

		internal static HttpWebRequest CreateRequest(string URL, Credentials cred)
		{
			var objRequest = (HttpWebRequest)WebRequest.Create(URL);
			// Builds, but does not send, a GET request with a Basic Authorization header and a
			// fresh cookie container.
			objRequest.ContentType = "text/xml";
			objRequest.Method = "GET";
			objRequest.CookieContainer = new CookieContainer();

			objRequest.Headers.Add("Authorization", "Basic " + EncodeCredentials(cred));

			return objRequest;
		}

		internal static string EncodeCredentials(Credentials credentials)
		{
			// Basic scheme encoding: "a" and "b" give "a:b", whose UTF-8 bytes encode in Base64 as
			// "YTpi".
			string text = credentials.UserName + ":" + credentials.Password;
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		internal static string ReadResponseFromError(WebException error)
		{
			// Starts from the innermost exception's message and replaces it with the response body
			// whenever the server sent one.
			string Result = error.GetBaseException().Message;
			if (error.Response != null)
			{
				using (var reader = new StreamReader(error.Response.GetResponseStream()))
				{
					Result = reader.ReadToEnd();
				}
			}

			return Result;
		}

		internal static WebResponse GetResponseNoCache(Uri uri)
		{
			// Sets the default policy for every HttpWebRequest in the process; the NoCacheNoStore
			// policy below overrides it for this request only.
			HttpWebRequest.DefaultCachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.Default);

			// Here's how to set a No-Cache policy for just one particular HttpWebRequest
			var request = WebRequest.Create(uri);
			request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
			// The caller owns the returned response and must dispose it; IsFromCache is echoed to
			// the console.
			var response = request.GetResponse();
			Console.WriteLine("IsFromCache? {0}", response.IsFromCache);

			return response;
		}
	}
}
