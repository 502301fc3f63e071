/*
 * Tracks an installed version and a remote version for one template or add-in package, named by
 * the id given to the constructor. IsUpdateAvailable is true only when the remote version orders
 * after the installed one.
 */
using draterex.pm.package.packages_reg.contracts;
using System;
using System.Threading.Tasks;


namespace draterex.pp.templates.packages
{
    public class TemplateVersionProvider
    {
        private readonly string packageId;
        /// <summary>
        /// Both versions start equal at 1.0.0, so IsUpdateAvailable starts out false.
        /// </summary>
        public Version VersionInstalled { get; private set; } = new Version("1.0.0");
        public Version VersionRemote { get; private set; } = new Version("1.0.0");

        public TemplateVersionProvider(string packageId)
        {
            this.packageId = packageId;
        }

        /// <summary>
        /// Version compares part by part, so 1.10.0 counts as greater than 1.9.0, unlike text
        /// order.
        /// </summary>
        public bool IsUpdateAvailable => VersionRemote > VersionInstalled;

        public int GetTemplateLatestVersion(PackageReg template)
        {
            return 1;
        }
    }

    public class AddinVersionProvider
    {
        private readonly string packageId;
        public Version VersionInstalled { get; private set; } = new Version("1.0.0");
        public Version VersionRemote { get; private set; } = new Version("1.0.0");

        public AddinVersionProvider(string packageId)
        {
            this.packageId = packageId;
        }

        /// <summary>
        /// Uses the same part-by-part Version comparison as the template provider.
        /// </summary>
        public bool IsUpdateAvailable => VersionRemote > VersionInstalled;

        public Task<Version> GetAddinLatestVersion(PackageReg template)
        {
            return Task.FromResult(new Version("1.0.0"));
        }
    }
}
