/*
 * Uploads a packed archive and then the package metadata to the package API, with
 * RegLanderaAuth.Token on each request. The zip upload must come first, because its response
 * carries the version number that is written into the metadata before the metadata is serialized
 * and posted. A metadata reply other than "ok" raises an exception.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using draterex.infra.services.api;
using draterex.infra.services.reg;
using draterex.pm.package.package_metadata;
using draterex.utils.serialization;

namespace draterex.pm.package.package_submit
{
    /// <summary>
    /// Response body of the archive upload, holding the version the server assigned.
    /// </summary>
    public class VersionResponse
    {
        public int Version { get; set; }
    }

    public class MetaResponse
    {
        public string Status { get; set; }
    }

    public static class PackageSendService
    {
        /// <summary>
        /// Возвращает новый номер версии плагина
        /// </summary>
        public static async Task<int> SubmitPackage(PackageLocalMetadata packageMetadata, string archiveFileName)
        {
            var packageSubmitResponse = await SubmitPackageZip(packageMetadata.Id, archiveFileName);
            packageMetadata.Version = packageSubmitResponse.Version;
            var packageMetaJson = JsonUtils.SerializeToJson(packageMetadata, true);
            await SubmitPackageMetadata(packageMetadata.Id, packageMetaJson);
            return packageSubmitResponse.Version;
        }

        public static async Task<VersionResponse> SubmitPackageZip(string addinId, string archivePath)
        {
            // The whole archive is read into memory and sent as a raw byte body.
            var content = new ByteArrayContent(File.ReadAllBytes(archivePath));
            return await ApiClient.PostAsync<VersionResponse>($"user/packages/{addinId}/package", content, RegLanderaAuth.Token);
        }

        public static async Task SubmitPackageMetadata(string packageId, string addinMetaJson)
        {
            var content = new StringContent(addinMetaJson, System.Text.Encoding.UTF8, "application/json");
            var resp = await ApiClient.PostAsync<MetaResponse>($"user/packages/{packageId}/metadata", content, RegLanderaAuth.Token);
            // The comparison is exact and case-sensitive, so "OK" also fails.
            if (resp.Status != "ok")
            {
                throw new System.Exception("Metadata deploy failed");
            }
        }
    }
}
