/*
 * Base for elements that render as a sequence of XElements rather than one.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  public abstract class UxElementRepeater : UxElement
  {
    public abstract IEnumerable<XElement> GetXElements();
  }
}
