/*
 * Wraps a list of child elements in a topItems element, adding each child's XML in list order.
 */
using draterex.mso.ui.constants;
using draterex.mso.ui.extensions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsTopItems: UxElement {
    /// <summary>
    /// Initialised up front so both constructors can AddRange into it; an empty list gives an empty
    /// topItems element.
    /// </summary>
    public List<UxElement> Children { get; set; } = new List<UxElement>();
    public BsTopItems() { }
    public BsTopItems(IEnumerable<UxElement> children) {
      Children.AddRange(children);
    }
    public BsTopItems(params UxElement[] children) {
      Children.AddRange(children);
    }
    public override XElement GetXElement() {
      var el = new XElement(ns + EnumXmlElNames.topItems.ToString());
      if(Children.Any())
        el.Content(Children.Select(c=>c.GetXElement()));
      return el;
    }
  }
}
