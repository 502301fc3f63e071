namespace draterex.core.exceptions
{
    public class AppExceptionUserCancelAction : AppException
    {
        public AppExceptionUserCancelAction() : base("Operation is cancelled by user")
        {

        }
    }
}
