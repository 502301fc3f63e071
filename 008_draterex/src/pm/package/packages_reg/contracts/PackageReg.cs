/*
 * Holds one package as stored in the registry for a user and host. PackagesRegService.GetPackage
 * fills its values from the package key. FlushToRegistry writes them back to that key and creates
 * the key if needed. Only values that are set are written, so optional values missing here leave
 * the key's existing entries in place.
 */
using draterex.infra.constants;
using draterex.infra.services.logging;
using draterex.infra.services.pkg.contracts;
using draterex.infra.services.reg;
using draterex.pm.package.contracts;
using draterex.utils.text;
using System;
using System.ComponentModel.DataAnnotations;

namespace draterex.pm.package.packages_reg.contracts
{
    public class PackageReg
    {
        [Required]
        public string Id { get; set; }

        /// <summary>
        /// company guid. if null - package is personal
        /// </summary>
        public string OrganizationId { get; set; }

        public EnumHost Host { get; set; }

        [Required]
        public string Path { get; set; }

        public string PathRemote { get; set; }

        [Required]
        public string Name { get; set; }

        public string Author { get; set; }

        public string Description { get; set; }

        public EnumPackageType Type { get; set; }

        public EnumPackageStatusLoad StatusLoad { get; set; }
        public string Lic { get; set; }

        public int VersionInstalled { get; set; }

        public void FlushToRegistry(string userEmail)
        {
            Log.Debug("Adding package " + Name + " to registry for user " + userEmail);

            using (var key = PackagesRegUtils.OpenKeyPackage(userEmail, Host, Id))
            {
                key.SetValue("Path", Path);
                key.SetValue("Name", Name);
                // SetValue stores an enum as its name string, which GetPackage parses back with
                // ToEnum.
                key.SetValue("Type", Type);

                if (Description.HasValue())
                    key.SetValue("Description", Description);

                // StatusLoad is written only for addin packages; for other types the key keeps
                // whatever StatusLoad it already has, or none.
                if (Type == EnumPackageType.addin)
                    key.SetValue("StatusLoad", (int)StatusLoad);

                if (Lic.HasValue())
                    key.SetValue("Lic", Lic ?? string.Empty);

                // A version of 0 or less counts as "not installed" and is not written.
                if (VersionInstalled > 0)
                    key.SetValue("VersionInstalled", VersionInstalled);
            }
        }
    }
}
