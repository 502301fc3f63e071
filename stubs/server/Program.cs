/*
 * Stand-in for the backend web service Connect talks to: the site API ({SITE}/api), the account
 * API ({API}/api) and the file CDN ({CDN}), all served by one HttpListener on 127.0.0.1.
 *   mono stubs/server/bin/stubserver.exe PORT DATA_FOLDER [TOKEN_LIFETIME_SECONDS]
 * PORT 0 picks a free port. Prints "listening on http://127.0.0.1:PORT/" when ready; stops on
 * Ctrl+C, on kill, or when stdin closes (unless stdin is /dev/null).
 * API answers are {"error": null|"message", "data": ...}: HTTP 200, also for business errors (wrong
 * password, unknown refresh token, foreign package); a missing, unknown or expired access token on
 * a Bearer call answers 401, which makes 002 ApiClient try auth/refresh and retry.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace draterex.stubs.server
{
    public static class Program
    {
        private static readonly string[] Hosts = { "Shared", "Excel", "Word", "PowerPoint" };
        private static readonly string[] Types = { "addin", "pack_template", "pack_covers", "pack_icons" };

        private static Store store;
        private static string prefix;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: stubserver.exe PORT DATA_FOLDER [TOKEN_LIFETIME_SECONDS]");
                return 2;
            }
            var port = int.Parse(args[0]);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            store = new Store(args[1], args.Length > 2 ? int.Parse(args[2]) : 3600);
            prefix = $"http://127.0.0.1:{port}/";

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.CancelKeyPress += (s, e) => Environment.Exit(0);
            if (!StdinIsDevNull())
            {
                new Thread(() => { while (Console.In.Read() != -1) { } Environment.Exit(0); }) { IsBackground = true }.Start();
            }
            Console.WriteLine("listening on " + prefix);
            Console.Out.Flush();

            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    // A client that hung up during the answer (a cancelled download) can't get one.
                    try { Answer(context, 500, e.Message, null); } catch (InvalidOperationException) { }
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/');
            Console.WriteLine($"{request.HttpMethod} /{path}");
            var parts = path.Split('/');

            if (parts[0] != "api")
            {
                // CDN: version info (enveloped like the API) and raw files.
                if (request.HttpMethod == "GET" && parts.Length == 3 && parts[0] == "app" && parts[2] == "version-info.json")
                {
                    var info = store.VersionInfo(parts[1]);
                    if (info == null) { Answer(context, 200, "No version info for channel " + parts[1], null); return; }
                    Answer(context, 200, null, new { version = (string)info["version"], urlInstall = $"{prefix}app/{parts[1]}/{(string)info["installer"]}" });
                    return;
                }
                var file = request.HttpMethod == "GET" ? store.RawFile(Uri.UnescapeDataString(path)) : null;
                if (file == null) { Raw(context, 404, Encoding.UTF8.GetBytes("not found")); return; }
                Raw(context, 200, File.ReadAllBytes(file));
                return;
            }

            var api = string.Join("/", parts.Skip(1));
            var route = request.HttpMethod + " " + api;

            if (route == "POST auth/login")
            {
                var body = ReadJson(request);
                var user = store.FindUser((string)body["email"]);
                if (user == null || user.Password != (string)body["password"])
                {
                    Answer(context, 200, "Wrong email or password", null);
                    return;
                }
                AnswerSession(context, store.NewSession(user.Email));
                return;
            }
            if (route == "POST auth/refresh")
            {
                var session = store.Refresh((string)ReadJson(request)["refreshToken"]);
                if (session == null) { Answer(context, 200, "Invalid or expired refresh token", null); return; }
                AnswerSession(context, session);
                return;
            }

            // Everything below needs a live access token.
            var auth = request.Headers["Authorization"] ?? "";
            var me = auth.StartsWith("Bearer ") ? store.UserOfToken(auth.Substring(7).Trim()) : null;
            if (me == null)
            {
                Answer(context, 401, "Token expired or invalid", null);
                return;
            }

            if (route == "GET user/profile")
            {
                Answer(context, 200, null, new { email = me.Email, name = me.Name, role = me.Role, ribbonName = me.RibbonName, organization = me.Organization });
            }
            else if (route == "GET user/packages")
            {
                Answer(context, 200, null, store.PackagesOf(me.Email).Select(p => new
                {
                    id = p.Id, name = p.Name, host = p.Host, type = p.Type, version = p.Version, category = p.Category,
                    fileName = p.FileName, isPublished = p.IsPublished, isPrivate = p.IsPrivate, isOwn = store.IsOwner(p, me.Email),
                }).ToArray());
            }
            else if (request.HttpMethod == "POST" && parts.Length == 5 && parts[1] == "user" && parts[2] == "packages" && parts[4] == "package")
            {
                byte[] zip;
                using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); zip = ms.ToArray(); }
                if (zip.Length == 0) { Answer(context, 200, "Empty package upload", null); return; }
                try { Answer(context, 200, null, new { version = store.AddUpload(parts[3], me.Email, zip) }); }
                catch (InvalidOperationException e) { Answer(context, 200, e.Message, null); }
            }
            else if (request.HttpMethod == "POST" && parts.Length == 5 && parts[1] == "user" && parts[2] == "packages" && parts[4] == "metadata")
            {
                var meta = ReadJson(request);
                string Field(string name) => (string)meta.GetValue(name, StringComparison.OrdinalIgnoreCase);
                var host = Hosts.FirstOrDefault(h => h.Equals(Field("Host"), StringComparison.OrdinalIgnoreCase));
                var type = Types.FirstOrDefault(t => t.Equals(Field("Type"), StringComparison.OrdinalIgnoreCase));
                if (host == null || type == null || string.IsNullOrEmpty(Field("MainFileName")))
                {
                    Answer(context, 200, $"Invalid metadata: host '{Field("Host")}', type '{Field("Type")}', main file '{Field("MainFileName")}'", null);
                    return;
                }
                try
                {
                    store.SetMetadata(parts[3], me.Email, new PackageRec
                    {
                        Name = Field("Title"), Host = host, Type = type, FileName = Field("MainFileName"),
                        Version = (int?)meta.GetValue("Version", StringComparison.OrdinalIgnoreCase) ?? 0,
                        Description = Field("Description"), Slug = Field("Slug"),
                    });
                    Answer(context, 200, null, new { status = "ok" });
                }
                catch (InvalidOperationException e) { Answer(context, 200, e.Message, null); }
            }
            else
            {
                Answer(context, 404, "Unknown endpoint " + route, null);
            }
        }

        private static void AnswerSession(HttpListenerContext context, Session session) =>
            Answer(context, 200, null, new { token = session.Token, refreshToken = session.RefreshToken, expiresIn = store.TokenLifetime });

        private static JObject ReadJson(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                var text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
        }

        private static void Answer(HttpListenerContext context, int status, string error, object data)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            Raw(context, status, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { error, data })));
        }

        private static void Raw(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        /// <summary>A background job started by a shell gets /dev/null as stdin: its EOF is no signal to stop.</summary>
        private static bool StdinIsDevNull()
        {
            var buffer = new byte[256];
            var n = (long)readlink("/proc/self/fd/0", buffer, (IntPtr)buffer.Length);
            return n > 0 && Encoding.UTF8.GetString(buffer, 0, (int)n) == "/dev/null";
        }
    }
}
