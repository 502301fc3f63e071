/*
 * MEF exports every implementer under this contract, which exposes a read-only locale ID.
 */
using System.ComponentModel.Composition;

namespace draterex.infra.services.locale
{
   [InheritedExport]
      public interface ILocale
   {
      string LocaleID { get; }
   }
}
