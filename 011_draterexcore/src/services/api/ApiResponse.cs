/*
 * Envelope deserialized from API replies, holding an error text or a typed payload.
 */
namespace draterex.core.services.api
{
    public class ApiResponse<T>
    {
        public string Error { get; set; }
        public T Data { get; set; }
    }
}
