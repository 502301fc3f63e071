/*
 * Application exception for corrupted template asset specifications, with a default reinstall
 * message.
 */
namespace draterex.infra.exceptions
{
    public class AppExceptionAssets : AppException
    {
        public AppExceptionAssets(string message = "Template assets specification is corrupted. Please try reinstall asset package.") : base(message)
        {

        }
    }
}
