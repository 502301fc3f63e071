/*
 * JSON envelope that ApiClient deserializes: a non-empty Error fails the call, otherwise Data is
 * returned.
 */
namespace draterex.infra.services.api
{
    public class ApiResponse<T>
    {
        public string Error { get; set; }
        public T Data { get; set; }
    }
}
