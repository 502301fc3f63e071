/*
 * Maps the radio group's optional settings onto a radioGroup element, one GetAttr call per
 * property, followed by the id.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsRadioGroup: UxControl {
    public string AlignLabel { get; set; }
    /// <summary>
    /// Nullable, so an unset value stays distinct from an explicit false.
    /// </summary>
    public bool? Enabled { get; set; }
    public string Keytip { get; set; }
    public string Label { get; set; }
    public string Tag { get; set; }
    public bool? Visible { get; set; }

    public BsRadioGroup() { }
    public override XElement GetXElement() {
      return new XElement(ns + EnumXmlElNames.radioGroup.ToString(),
        GetAttr("alignLabel", AlignLabel),
        GetAttr("enabled", Enabled),
        GetAttr("keytip", Keytip),
        GetAttr("label", Label),
        GetAttr("tag", Tag),
        GetAttr("visible", Visible),
        GetId());
    }
  }
}
