/*
 * Produces a taskGroup element whose attributes come from the optional group settings, followed by
 * the id; it has no children.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsTaskGroup: UxControl {
    /// <summary>
    /// Unlike BsTaskFormGroup this is a plain string, not EnumTaskSize, so any text can be
    /// assigned.
    /// </summary>
    public string AllowedTaskSizes { get; set; }
    public string HelperText { get; set; }

    public string Label { get; set; }
    public bool? ShowLabel { get; set; }
    public string Tag { get; set; }
    public bool? Visible { get; set; }

    public override XElement GetXElement() {
      return new XElement(ns+EnumXmlElNames.taskGroup.ToString(),
        GetAttr("allowedTaskSizes", AllowedTaskSizes),
        GetAttr("helperText", HelperText),
        GetAttr("label", Label),
        GetAttr("showLabel", ShowLabel),
        GetAttr("tag", Tag),
        GetAttr("visible", Visible),
        GetId());
    }
  }
}
