/*
 * Builds a menuGroup element with label, tag, item size and id attributes, then appends each
 * child's XML in the order the constructor received them.
 */
using draterex.mso.ui.constants;
using System.Linq;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsMenuGroup: UxControl {
    public string Label { get; set; }
    public string Tag { get; set; }

    public EnumSize? ItemSize { get; set; }

    /// <summary>
    /// Stays null when the parameterless constructor is used, which is why GetXElement checks it
    /// before looping.
    /// </summary>
    private readonly UxElement[] children;
    public BsMenuGroup() { }
    public BsMenuGroup(params UxElement[] children) {
      this.children = children;
    }
    public override XElement GetXElement() {
      var el = new XElement(ns + EnumXmlElNames.menuGroup.ToString(),
        GetAttr("label", Label),
        GetAttr("tag", Tag),
        GetAttr("itemSize", ItemSize),
        GetId());
      if(children!=null&&children.Any()) {
        foreach(var item in children) {
          el.Add(item.GetXElement());
        }
      }
      return el;
    }
  }
}
