/*
 * MEF exports every implementer under this contract, which displays one message string.
 */
using System.ComponentModel.Composition;

namespace draterex.infra.exceptions
{
   [InheritedExport]
      public interface IExceptionForm
   {
      void ShowMessage(string message);
   }
}
