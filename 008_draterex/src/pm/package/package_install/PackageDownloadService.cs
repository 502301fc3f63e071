/*
 * Downloads a package archive from a CDN URL built from its id and version into a packages folder
 * under the install root. PackageDownload first builds the URL, then takes the save path from the
 * URL's file name, then starts a DownloadService and returns the string it yields. The last
 * service started is kept in a field so Cancel can stop it.
 */
using draterex.infra.constants;
using draterex.infra.contracts;
using draterex.infra.services.api;
using draterex.infra.services.logging;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;

namespace draterex.pm.package.package_install
{
	[Export]
	public class PackageDownloadService : IServiceCancellable
	{
		private IServiceCancellable serviceCancellable;

		public async Task<string> PackageDownload(string packageId, int packageVersion)
		{
			var fileDownloadUrl = GetPackageDownloadFileUrl(packageId, packageVersion);
			var fileSavePath = GetSaveFilePath(fileDownloadUrl);

			return await StartDownload(fileDownloadUrl, fileSavePath);
		}

		/// <summary>
		/// Build the URL of the extension file to be downloaded from the server  
		/// </summary>
		public string GetPackageDownloadFileUrl(string packageId, int packageVersion)
		{
			// Example: id "abc" with version 3 gives {LANDERA_CDN}/packages/abc/abc_3.zip.
			return $"{ConstUrls.LANDERA_CDN}/packages/{packageId}/{packageId}_{packageVersion}.zip";
		}

		public string GetSaveFilePath(string fileDownloadUrl)
		{
			// For that URL the archive is saved as INSTALL_ROOT/packages/abc_3.zip.
			var archiveName = Path.GetFileName(fileDownloadUrl);
			return Path.Combine(ConstFolders.INSTALL_ROOT, "packages", archiveName);
		}

		public async Task<string> StartDownload(string fileDownloadUrl, string fileSavePath)
		{
			var actionDownload = new DownloadService(fileDownloadUrl, fileSavePath, null);
			// Each call replaces this field, so Cancel reaches only the newest download.
			serviceCancellable = actionDownload;
			return await actionDownload.StartDownloadAsync();
		}

		/// <summary>
		/// Stops the download that runs now, if any.
		/// </summary>
		public void Cancel()
		{
			serviceCancellable?.Cancel();
		}
	}
}
