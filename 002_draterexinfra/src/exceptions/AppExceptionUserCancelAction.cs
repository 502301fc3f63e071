/*
 * Application exception signalling a user cancellation, with a fixed message.
 */
namespace draterex.infra.exceptions
{
    public class AppExceptionUserCancelAction : AppException
    {
        public AppExceptionUserCancelAction() : base("Operation is cancelled by user")
        {

        }
    }
}
