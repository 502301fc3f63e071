/*
 * Writes a taskFormGroup element from its optional settings and id, using a private GetAttr
 * overload for the task-size enum.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsTaskFormGroup: UxControl {
    public EnumTaskSize? AllowedTaskSizes { get; set; }
    public string HelperText { get; set; }
    public string Label { get; set; }
    public bool? ShowLabel { get; set; }
    public string Tag { get; set; }
    public bool? Visible { get; set; }

    /// <summary>
    /// Returns null when no size is set, and XElement ignores null content, so the attribute is
    /// simply left out; otherwise the enum's name becomes the value.
    /// </summary>
    private XAttribute GetAttr(string key, EnumTaskSize? val)
      => val.HasValue ? new XAttribute(key, val.ToString()) : null;

    public override XElement GetXElement() {
      return new XElement(ns+EnumXmlElNames.taskFormGroup.ToString(),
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
