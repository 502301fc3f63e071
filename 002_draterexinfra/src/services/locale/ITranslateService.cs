/*
 * MEF exports every implementer under this contract, which returns a string for a given key.
 */
using System.ComponentModel.Composition;

namespace draterex.infra.services.locale
{
   [InheritedExport]
   public interface ITranslateService
   {
      string Translate(string key);
   }
}
