/*
 * Builds a task element from description, enabled, image, isDefinitive, label, tag and visible
 * settings, then a getVisible callback and the id, in that order.
 */
using draterex.mso.ui.constants;
using System;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsTask: UxControlWithImage {
    public string Description { get; set; }
    
    public string Label { get; set; }
    public string Tag { get; set; }

    public bool? Enabled { get; set; }
    public bool? Visible { get; set; }
    public bool? IsDefinitive { get; set; }
    protected Func<bool> GetVisible { get; set; }
    /// <summary>
    /// Forwards to the protected GetVisible delegate, so the visibility callback can be assigned
    /// from this class or its subclasses, not from outside.
    /// </summary>
    internal override bool GetVisibleInternal() => GetVisible();

    public override XElement GetXElement() {
      return new XElement(ns+EnumXmlElNames.task.ToString(),
        GetAttr("description", Description),
        GetAttr("enabled", Enabled),        
        GetAttrImage(true),
        GetAttr("isDefinitive", IsDefinitive),
        GetAttr("label", Label),
        GetAttr("tag", Tag),
        GetAttr("visible", Visible),
        GetCallback(EnumCallbacks.GetVisible, GetVisible),
        GetId()
        );
    }
  }
}
