using System.Xml.Linq;

namespace draterex.mso.ui.constants
{
  public static class ConstantsNs
  {
    public static readonly XNamespace CUI_NS = "http://schemas.microsoft.com/office/2009/07/customui";
  }

}
