/*
 * Application exception carrying a warning message that the caller must supply.
 */
namespace draterex.infra.exceptions
{
    public class AppExceptionWarning : AppException
    {
        public AppExceptionWarning(string message) : base(message)
        {

        }
    }
}
