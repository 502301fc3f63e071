/*
 * Contract with a single parameterless Cancel method for cancellable services.
 */
namespace draterex.infra.contracts
{
   public interface IServiceCancellable
   {
      void Cancel();
   }
}
