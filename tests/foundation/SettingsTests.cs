/*
 * Checks how the server URLs are taken from the HKCU Environment registry key, and that the HTTP
 * helpers reach a loopback listener. The constructor copies every value of that key, or keeps null
 * when the key is absent. Dispose deletes the key, recreates it from the copy only when there was
 * one, and re-runs ConstUrls' static initializer, so later code sees URLs from the restored key.
 * Tests that change the key call ReloadConstUrls themselves, because ConstUrls only shows a new
 * value after its initializer runs again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using draterex.infra.constants;
using draterex.utils.env;
using Microsoft.Win32;
using Xunit;

namespace draterex.tests.foundation
{
    /// <summary>
    /// The URLs that point the program at a server come from HKCU\Environment; without it, the
    /// built-in defaults. The key's values are put back afterwards.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Null means the Environment key did not exist, so Dispose leaves it deleted.
        /// </summary>
        private readonly Dictionary<string, (object, RegistryValueKind)> saved;

        public SettingsTests()
        {
            using (var key = Registry.CurrentUser.OpenSubKey("Environment"))
            {
                saved = new Dictionary<string, (object, RegistryValueKind)>();
                // saved is set back to null, which is the signal Dispose checks.
                if (key == null) { saved = null; return; }
                // Each value is kept with its RegistryValueKind, so expandable and plain strings
                // are written back as the same kind.
                foreach (var name in key.GetValueNames()) saved[name] = (key.GetValue(name), key.GetValueKind(name));
            }
        }

        public void Dispose()
        {
            // The whole key is deleted, so values a test added do not survive; false ignores a key
            // that is already gone.
            Registry.CurrentUser.DeleteSubKeyTree("Environment", false);
            if (saved != null)
                using (var key = Registry.CurrentUser.CreateSubKey("Environment"))
                    foreach (var v in saved) key.SetValue(v.Key, v.Value.Item1, v.Value.Item2);
            ReloadConstUrls();
        }

        /// <summary>
        /// Runs the static constructor again through reflection, so ConstUrls' static fields are
        /// set again from the current registry values.
        /// </summary>
        private static void ReloadConstUrls() => typeof(ConstUrls).TypeInitializer.Invoke(null, null);

        /// <summary>http://127.0.0.1:PORT of a port that is free now.</summary>
        private static string FreeLoopbackUrl()
        {
            // Port 0 makes the system choose an unused port; the probe stops right away, so
            // HttpListener can bind that port next.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return $"http://127.0.0.1:{port}";
        }

        [Fact]
        public void MissingEnvironmentKeyGivesDefaults()
        {
            // With no key at all, Env.GetVariable returns the caller's fallback, and ConstUrls,
            // once reloaded, holds its built-in defaults.
            Registry.CurrentUser.DeleteSubKeyTree("Environment", false);
            ReloadConstUrls();

            Assert.Equal("fallback", Env.GetVariable("LANDERA2_URL_API", "fallback"));
            Assert.Equal("https://portal.example", ConstUrls.LANDERA_API);
            Assert.Equal("https://files.portal.example", ConstUrls.LANDERA_CDN);
        }

        [Fact]
        public async Task CoreApiClientCallsTheConfiguredApi()
        {
            var api = FreeLoopbackUrl();
            // Only the API URL is written; after the reload ConstUrls.LANDERA_API must equal it,
            // which is checked before any request is made.
            using (var key = Registry.CurrentUser.CreateSubKey("Environment"))
                key.SetValue("LANDERA2_URL_API", api);
            ReloadConstUrls();
            Assert.Equal(api, ConstUrls.LANDERA_API);

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(api + "/");
                listener.Start();
                // Serves one request on a worker thread and echoes the request's path inside a
                // data object, so the test sees which URL ApiClient built.
                var served = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    var body = Encoding.UTF8.GetBytes("{\"data\":{\"Path\":\"" + ctx.Request.Url.AbsolutePath + "\"}}");
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                // "version/info" arrives as /api/version/info, so ApiClient places an api segment
                // between the configured base URL and the relative path.
                var answer = await draterex.core.services.api.ApiClient.GetAsync<Answer>("version/info");
                // Awaited after the client call, so an exception in the server task also fails the
                // test.
                await served;

                Assert.Equal("/api/version/info", answer.Path);
            }
        }

        [Fact]
        public async Task PostHelpersSendAPost()
        {
            var url = FreeLoopbackUrl() + "/";

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The two HttpPost helpers, from the infra and core API namespaces, are run in
                // turn against the same listener.
                foreach (var post in new Func<string, string>[] { draterex.infra.services.api.HttpReq.HttpPost, draterex.core.services.api.HttpReq.HttpPost })
                {
                    // A new one-request server for each helper; the listener stays started between
                    // them.
                    var served = Task.Run(() =>
                    {
                        var ctx = listener.GetContext();
                        var body = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod);
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    });

                    // The server writes back the HTTP method it received and HttpPost returns that
                    // body, so the answer is the method's name.
                    Assert.Equal("POST", post(url));
                    await served;
                }
            }
        }

        /// <summary>
        /// Target of ApiClient's deserialization; its Path property takes the "Path" value the
        /// server echoes.
        /// </summary>
        public class Answer
        {
            public string Path { get; set; }
        }
    }
}
