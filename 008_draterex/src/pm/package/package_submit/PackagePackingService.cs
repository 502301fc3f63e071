/*
 * Builds the zip that is uploaded for a package. It names the archive after the package Id inside
 * the main file's folder, gathers that folder's .dll and .xml files except the shared framework
 * libraries, and writes them flat into a new archive. PackPackageToZip derives the folder from the
 * archive path, so the archive has to sit in the package folder, which GetPackageArchiveName
 * ensures.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using draterex.pm.package.package_metadata;
using draterex.utils.fs;

namespace draterex.pm.package.package_submit
{
    public static class PackagePackingService
    {
        /// <summary>
        /// Создает имя архива для пакета
        /// </summary>
        public static string GetPackageArchiveName(PackageLocalMetadata packageMetadata, bool isTest = false)
        {
            var packageFolder = Path.GetDirectoryName(packageMetadata.MainFilePath);
            // Test builds append a local timestamp down to ten-thousandths of a second, so
            // repeated runs do not reuse an existing name; otherwise the name is just Id.zip.
            var archiveName = isTest ? $"{packageMetadata.Id}_{DateTime.Now:yyyyMMddHHmmssffff}.zip" : $"{packageMetadata.Id}.zip";
            return Path.Combine(packageFolder, archiveName);
        }

        public static void PackPackageToZip(string archiveFilePath)
        {
            var packageFolder = Path.GetDirectoryName(archiveFilePath);

            var filesToArchive = GetPackageFiles(packageFolder);
            
            CreateZip(archiveFilePath, filesToArchive);
        }
        
        public static string[] GetPackageFiles(string packageFolder)
        {
            var dirInfo = new DirectoryInfo(packageFolder);
            
            // File names are matched exactly and case-sensitively against the ignore list. The
            // .zip being built is not picked up, because only .dll and .xml files are gathered.
            return dirInfo.GetFilesByExtensions(".dll", ".xml")
                .Where(f => !IgnoredFrameworkDependencies.Contains(f.Name))
                .Select(f => f.FullName)
                .ToArray();
        }
        
        public static void CreateZip(string archiveFileName, string[] filesToArchive)
        {
            // Callers must remove an old archive first, as PackageSubmitService does.
            if (File.Exists(archiveFileName))
            {
                throw new System.InvalidOperationException($"Archive file '{archiveFileName}' already exists.");
            }
            
            using (var archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Create))
            {
                foreach (var file in filesToArchive)
                {
                    // Entries use only the file name, so the archive has no folder structure.
                    archive.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }
        }

        /// <summary>
        /// Will be ignored for plugin package
        /// </summary>
        private static readonly string[] IgnoredFrameworkDependencies = new string[] {
            "devenv.xml", 
            "draterex.utils.dll", 
            "draterex.infra.dll", 
            "draterex.mso.dll", 
            "draterex.mso.pp.dll", 
            "draterex.mso.wd.dll", 
            "draterex.mso.xl.dll",
           
            "Microsoft.WindowsAPICodePack.Shell.dll",
            "Microsoft.WindowsAPICodePack.Shell.xml",
            "Newtonsoft.Json.dll",
            "Newtonsoft.Json.xml"};
    }
}
