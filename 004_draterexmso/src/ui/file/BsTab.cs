/*
 * Extends the tab element produced by the UxControlTab base with backstage attributes for enabled
 * state, tag, title and the widths of the two columns, plus getTitle and getEnabled callbacks. The
 * element name and whatever the base writes come from base.GetXElement, and the attributes here
 * are appended after that. The GetEnabled and GetTitle delegates feed both the callback attributes
 * and the internal overrides that the base calls.
 */
using draterex.mso.ui.constants;
using draterex.mso.ui.extensions;
using draterex.mso.ui.ribbon;
using System;
using System.Xml.Linq;

namespace draterex.mso.ui.file {
  public class BsTab: UxControlTab {
    public int? ColumnWidthPercent { get; set; }
    public int? FirstColumnMaxWidth { get; set; }
    public int? FirstColumnMinWidth { get; set; }
    public int? SecondColumnMaxWidth { get; set; }
    public int? SecondColumnMinWidth { get; set; }

    

    public string Tag { get; set; }
    public string Title { get; set; }
    public bool? Enabled { get; set; }
    public Func<bool> GetEnabled { get; set; }
    /// <summary>
    /// Returns whatever the assigned delegate yields each time the base asks for the enabled state.
    /// </summary>
    internal override bool GetEnabledInternal() => GetEnabled();
    public Func<string> GetTitle { get; set; }
    internal override string GetTitleInternal() => GetTitle();


    public BsTab() { }
    public override XElement GetXElement() {
      var el = base.GetXElement();
      el.Add(
        GetAttr("enabled", Enabled),
        GetAttr("tag", Tag),
        GetAttr("title", Title),
        GetAttr("columnWidthPercent", ColumnWidthPercent),
        GetAttr("firstColumnMaxWidth", FirstColumnMaxWidth),
        GetAttr("firstColumnMinWidth", FirstColumnMinWidth),
        GetAttr("secondColumnMaxWidth", SecondColumnMaxWidth),
        GetAttr("secondColumnMinWidth", SecondColumnMinWidth),
        GetCallback(EnumCallbacks.GetTitle, GetTitle),
        GetCallback(EnumCallbacks.GetEnabled, GetEnabled)
        );
      return el;
    }
  }
}
