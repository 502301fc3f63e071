/*
 * Posts one multipart form made of a string part and two file parts, one from a stream and one
 * from a byte array, and returns the response body as a stream.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace draterex.infra.services.api
{
    internal class UploadService
    {
        private static async Task<Stream> Upload(string actionUrl, string paramString, Stream paramFileStream,
            byte[] paramFileBytes)
        {
            HttpContent stringContent = new StringContent(paramString);
            HttpContent fileStreamContent = new StreamContent(paramFileStream);
            HttpContent bytesContent = new ByteArrayContent(paramFileBytes);
            using (var client = new HttpClient())
            using (var formData = new MultipartFormDataContent())
            {
                // Part names and file names are fixed literals, so the receiving endpoint must
                // expect these three names.
                formData.Add(stringContent, "param1", "param1");
                // File 1
                formData.Add(fileStreamContent, "file1", "file1");
                // File 2
                formData.Add(bytesContent, "file2", "file2");
                var response = await client.PostAsync(actionUrl, formData);
                // A failing status yields null instead of an exception.
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                return await response.Content.ReadAsStreamAsync();
            }
        }
    }
}
