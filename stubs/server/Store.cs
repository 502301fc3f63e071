/*
 * Stand-in for the backend's storage: accounts, sign-in sessions, per-user packages and the
 * uploaded package files, kept as plain files in the data folder given on the command line:
 *   users.json                 [{email, password, name, role, ribbonName, organization}]
 *   tokens.json                sessions the server issued (written by the server)
 *   packages.json              [{id, owner, users[], name, host, type, version, category, fileName,
 *                                isPublished, isPrivate, description, slug}]
 *   packages/{id}/{id}_{n}.zip uploaded package files (served raw by the CDN path)
 *   app/{pro|pre}/version-info.json  {version, installer}; the installer file lies beside it
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace draterex.stubs.server
{
    public class User
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Role { get; set; }
        public string RibbonName { get; set; }
        public string Organization { get; set; }
    }

    public class Session
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public string Email { get; set; }
        public DateTime Expires { get; set; }
        public DateTime RefreshExpires { get; set; }
    }

    public class PackageRec
    {
        public string Id { get; set; }
        public string Owner { get; set; }
        /// <summary>Other users who are given this package.</summary>
        public List<string> Users { get; set; } = new List<string>();
        public string Name { get; set; }
        public string Host { get; set; }
        public string Type { get; set; }
        /// <summary>The version the metadata was last set for: the one users get.</summary>
        public int Version { get; set; }
        public string Category { get; set; }
        public string FileName { get; set; }
        public bool IsPublished { get; set; }
        public bool IsPrivate { get; set; }
        public string Description { get; set; }
        public string Slug { get; set; }
    }

    public class Store
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Formatting = Formatting.Indented,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
        };

        public string Root { get; }
        public int TokenLifetime { get; }
        public const int RefreshLifetime = 30 * 24 * 3600;

        public Store(string root, int tokenLifetime)
        {
            Root = Path.GetFullPath(root);
            TokenLifetime = tokenLifetime;
        }

        private List<T> Read<T>(string name)
        {
            var path = Path.Combine(Root, name);
            if (!File.Exists(path)) return new List<T>();
            return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path), settings) ?? new List<T>();
        }

        private void Write<T>(string name, List<T> items)
        {
            File.WriteAllText(Path.Combine(Root, name), JsonConvert.SerializeObject(items, settings));
        }

        private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        public User FindUser(string email) => Read<User>("users.json").FirstOrDefault(u => Same(u.Email, email));

        public Session NewSession(string email, List<Session> sessions = null)
        {
            sessions = sessions ?? Read<Session>("tokens.json");
            var now = DateTime.UtcNow;
            var session = new Session
            {
                Token = Guid.NewGuid().ToString("N"),
                RefreshToken = Guid.NewGuid().ToString("N"),
                Email = email,
                Expires = now.AddSeconds(TokenLifetime),
                RefreshExpires = now.AddSeconds(RefreshLifetime),
            };
            sessions.RemoveAll(s => s.RefreshExpires <= now);
            sessions.Add(session);
            Write("tokens.json", sessions);
            return session;
        }

        /// <summary>The user a live access token belongs to, or null.</summary>
        public User UserOfToken(string token)
        {
            var session = Read<Session>("tokens.json").FirstOrDefault(s => s.Token == token && s.Expires > DateTime.UtcNow);
            return session == null ? null : FindUser(session.Email);
        }

        /// <summary>A new session for a live refresh token, or null. The refresh token stays usable until its own expiry.</summary>
        public Session Refresh(string refreshToken)
        {
            var sessions = Read<Session>("tokens.json");
            var old = sessions.FirstOrDefault(s => s.RefreshToken == refreshToken && s.RefreshExpires > DateTime.UtcNow);
            if (old == null) return null;
            return NewSession(old.Email, sessions);
        }

        public List<PackageRec> PackagesOf(string email) =>
            Read<PackageRec>("packages.json")
                .Where(p => p.Version > 0 && !string.IsNullOrEmpty(p.FileName))
                .Where(p => Same(p.Owner, email) || (p.Users ?? new List<string>()).Any(u => Same(u, email)))
                .ToList();

        public bool IsOwner(PackageRec p, string email) => Same(p.Owner, email);

        public string PackageFile(string id, int version) => Path.Combine(Root, "packages", id, $"{id}_{version}.zip");

        /// <summary>Stores an upload as the next version of the user's package; throws when another user owns it.</summary>
        public int AddUpload(string id, string email, byte[] zip)
        {
            var packages = Read<PackageRec>("packages.json");
            var package = packages.FirstOrDefault(p => p.Id == id);
            if (package == null)
            {
                package = new PackageRec { Id = id, Owner = email };
                packages.Add(package);
            }
            else if (!Same(package.Owner, email))
            {
                throw new InvalidOperationException($"Package {id} belongs to another user");
            }

            var folder = Path.Combine(Root, "packages", id);
            Directory.CreateDirectory(folder);
            var stored = Directory.GetFiles(folder, id + "_*.zip")
                .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f).Substring(id.Length + 1), out var n) ? n : 0);
            var version = Math.Max(package.Version, stored.DefaultIfEmpty(0).Max()) + 1;
            File.WriteAllBytes(PackageFile(id, version), zip);
            Write("packages.json", packages);
            return version;
        }

        /// <summary>Applies metadata to an uploaded version of the user's package; throws on a business error.</summary>
        public void SetMetadata(string id, string email, PackageRec meta)
        {
            var packages = Read<PackageRec>("packages.json");
            var package = packages.FirstOrDefault(p => p.Id == id && Same(p.Owner, email))
                ?? throw new InvalidOperationException($"Package {id} not found");
            if (!File.Exists(PackageFile(id, meta.Version)))
                throw new InvalidOperationException($"Package {id} has no version {meta.Version}");

            package.Name = meta.Name;
            package.Host = meta.Host;
            package.Type = meta.Type;
            package.Version = meta.Version;
            package.FileName = meta.FileName;
            package.Description = meta.Description;
            package.Slug = meta.Slug;
            Write("packages.json", packages);
        }

        /// <summary>version-info.json of a channel: {version, installer}; null when missing.</summary>
        public Newtonsoft.Json.Linq.JObject VersionInfo(string channel)
        {
            var path = Path.Combine(Root, "app", channel, "version-info.json");
            return File.Exists(path) ? Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path)) : null;
        }

        /// <summary>A file under packages/ or app/ for a raw GET, or null.</summary>
        public string RawFile(string relative)
        {
            var path = Path.GetFullPath(Path.Combine(Root, relative));
            var inside = path.StartsWith(Path.Combine(Root, "packages") + Path.DirectorySeparatorChar)
                || path.StartsWith(Path.Combine(Root, "app") + Path.DirectorySeparatorChar);
            return inside && File.Exists(path) ? path : null;
        }
    }
}
