namespace draterex.core.exceptions
{
    public class AppExceptionWarning : AppException
    {
        public AppExceptionWarning(string message) : base(message)
        {

        }
    }
}
