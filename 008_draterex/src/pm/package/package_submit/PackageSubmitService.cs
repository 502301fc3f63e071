/*
 * Drives a package submission from start to finish. It builds Id.zip in the package folder,
 * uploads it with its metadata, and stores the returned version as VersionInstalled in the
 * registry under the logged-in user's email, the host and the package id. It then deletes the
 * archive. The class is exported for MEF composition.
 */
using System;
using draterex.core.account;
using draterex.pm.package.packages_reg;
using System.ComponentModel.Composition;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using draterex.infra.services.api;
using draterex.pm.package.package_metadata;
using draterex.pm.package.packages_reg.contracts;
using draterex.utils.dynamic;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace draterex.pm.package.package_submit
{
    [Export]
    public class PackageSubmitService
    {
        private void UpdatePackageRegInfo(string addinId, infra.constants.EnumHost addinHost, int packageVersion)
        {
            // Without a logged-in user who has an email there is no registry key to write, so the
            // version cannot be recorded.
            var email = UserServiceStatic.GetLoggedInUser()?.Email;

            if (string.IsNullOrEmpty(email))
            {
                throw new Exception("User email is not available.");
            }

            using (var localGroupPackageKey = PackagesRegUtils.OpenKeyPackage(email, addinHost, addinId))
            {
                localGroupPackageKey.SetValue(nameof(PackageReg.VersionInstalled), packageVersion);
            }
        }

        public async Task<int> SubmitPackage(PackageLocalMetadata packageMetadata)
        {
            //Создание зипа
            var archiveFileName = PackagePackingService.GetPackageArchiveName(packageMetadata);

            if (string.IsNullOrEmpty(archiveFileName))
            {
                throw new Exception("Failed to create package archive.");
            }
            
            // CreateZip refuses an existing archive, so a leftover from an earlier run is removed
            // first.
            if (File.Exists(archiveFileName))
            {
                File.Delete(archiveFileName);
            }
            
            PackagePackingService.PackPackageToZip(archiveFileName);

            //Отправка зипа
            var packageVersion = await PackageSendService.SubmitPackage(packageMetadata, archiveFileName);
            //Сохранение версии в реестре

            UpdatePackageRegInfo(packageMetadata.Id, packageMetadata.Host, packageVersion);

            // This is reached only when both the upload and the registry update succeed; if either
            // throws, the archive stays on disk until the next submission deletes it.
            File.Delete(archiveFileName);

            return packageVersion;
        }
    }
}
