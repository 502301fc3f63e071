/*
 * Turns a package manifest (.xml) or an add-in assembly (.dll) into a PackageReg and registers it
 * under a user's email. RegisterPackage picks a builder by the file's extension, calls
 * FlushToRegistry on the result and returns its Name. The XML builder deserializes and validates a
 * PackageAdd, while the DLL builder reads PackageLocalMetadata. Both builders set StatusLoad to
 * On.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Windows.Forms;
using draterex.infra.constants;
using draterex.infra.services.pkg.contracts;
using draterex.pm.package.contracts;
using draterex.pm.package.package_add.contracts;
using draterex.pm.package.package_metadata;
using draterex.pm.package.packages_reg.contracts;
using draterex.utils.serialization;
using draterex.utils.text;

namespace draterex.pm.package.package_add
{
    [Export]
    public class PackageDevService
    {
        public string RegisterPackage(string userEmail, string filePathXml) //FilePathXml can also be a filePathDll
        {
            // The extension match ignores case, so "Pkg.XML" and "pkg.xml" both take this branch.
            if (filePathXml.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                //FilePathXml
                var pkgReg = GetRegPackageFromXml(filePathXml);
                pkgReg.FlushToRegistry(userEmail);
                return pkgReg.Name;
            }
            else if (filePathXml.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                //FilePathDll
                var pkgReg = GetRegPackageFromDll(filePathXml);
                pkgReg.FlushToRegistry(userEmail);
                return pkgReg.Name;
            }

            // Any other extension, or none, ends here, so RegisterPackage never returns null.
            throw new NotSupportedException("File type not supported");
        }

        public event EventHandler OnAddinAdded;

        public PackageReg GetRegPackageFromDll(string filePathDll)
        {
            var packageMetadata = new PackageLocalMetadata(filePathDll);
            if (packageMetadata == null)
                throw new ArgumentNullException(nameof(packageMetadata));

            // The registered Path is the metadata's main file, not the dll that was passed in, and
            // that file must exist.
            var filePathMain = packageMetadata.MainFilePath;
            if (!File.Exists(filePathMain))
                throw new FileNotFoundException("Main file not found", filePathMain);

            // The type is always addin here, whatever kind of package the metadata describes.
            var pkgReg = new PackageReg
            {
                Id = packageMetadata.Id,
                Host = packageMetadata.Host,
                Name = packageMetadata.Title,
                Type = EnumPackageType.addin,
                Description = packageMetadata.Description,
                Path = filePathMain,
                StatusLoad = EnumPackageStatusLoad.On
            };

            return pkgReg;
        }

        public PackageReg GetRegPackageFromXml(string filePathXml)
        {
            var pkgDev = filePathXml.FromXmlPathToObject<PackageAdd>(true);
            // A manifest missing a Required field (Id, Name) is no package: it throws before
            // anything is written.
            Validator.ValidateObject(pkgDev, new ValidationContext(pkgDev), true);

            //Check MainFile
            var hasMainFile = pkgDev.MainFileName.HasValue();
            // With manifest "C:\p\foo\pkg.xml" and MainFileName "foo.dll", Path becomes
            // "C:\p\foo\foo.dll". Without a MainFileName, Path is the manifest's folder "C:\p\foo"
            // and no existence check is made.
            var filePathMain = hasMainFile ? Path.Combine(Path.GetDirectoryName(filePathXml), pkgDev.MainFileName) : Path.GetDirectoryName(filePathXml);
            if (hasMainFile && !File.Exists(filePathMain))
                throw new FileNotFoundException("Main file not found", filePathMain);

            var pkgReg = new PackageReg
            {
                Id = pkgDev.Id,
                Host = pkgDev.Host,
                Name = pkgDev.Name,
                Type = pkgDev.Type,
                Description = pkgDev.Description,
                Path = filePathMain,
                StatusLoad = EnumPackageStatusLoad.On
            };

            return pkgReg;
        }
    }
}
