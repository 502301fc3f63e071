using draterex.infra.services.logging;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;

namespace draterex.pm.package.package_install
{
	[Export]
	public class PackageExtractService
	{
		public string PackageExtract
			(
				string archiveFileName,
				string addinId,
				bool deleteAfterExtract
			)
		{
			// Extract zip archive to local folder under same directory and named as addin Id
			var extractDirectory = Path.Combine(Path.GetDirectoryName(archiveFileName), addinId);
			// If directory exists, delete it first to avoid conflicts with files in use 
			if (Directory.Exists(extractDirectory))
			{
				Directory.Delete(extractDirectory, true);
			}

			using (var fileArchive = ZipFile.OpenRead(archiveFileName))
			{
				fileArchive.ExtractToDirectory(extractDirectory);
			}

			// Delete archive file after extraction to avoid file duplication
			if (deleteAfterExtract)
			{
				try
				{
					File.Delete(archiveFileName);
				}
				catch (Exception)
				{
					Log.Info($"Failed to delete archive file after extraction: {archiveFileName}");
				}
			}				
			
			return extractDirectory;
		}
	}
}
