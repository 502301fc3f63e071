/*
 * Renders a ribbon separator element carrying only the id from GetId.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  public class UxElementSeparator : UxElement
  {
    public override XElement GetXElement()=>
    new XElement(ns + "separator", GetId());
  }
}
