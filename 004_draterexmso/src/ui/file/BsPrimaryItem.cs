/*
 * Emits a bare primaryItem element under the inherited namespace, with no attributes, id or
 * children.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsPrimaryItem: UxElement {
    public BsPrimaryItem() { }
    public override XElement GetXElement() 
      => new XElement(ns + EnumXmlElNames.primaryItem.ToString());
  }
}
