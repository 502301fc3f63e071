/*
 * Application exception for integration failures; its default message asks for a support issue.
 */
namespace draterex.infra.exceptions
{
    public class AppExceptionIntergation : AppException
    {
        public AppExceptionIntergation(string message = "Fatal intergation exception. Please file a support issue.") : base(message)
        {

        }
    }
}
