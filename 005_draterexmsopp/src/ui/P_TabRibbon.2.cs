using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.ui.ribbon;
using draterex.mso.ui; using draterex.mso.ui.shell;
using draterex.mso.host;
using draterex.mso.pp.events;

namespace draterex.mso.pp.ui {
  [Parent(typeof(A121_RnTabs), 2)]
  public class P_TabRibbon : UxControlTab, IRunOnPresChanged {
    
    [ImportingConstructor]
    public P_TabRibbon(HostPp host) {
      this.host = host;
      GetVisible = HandleGetVisible;
      GetLabel = HandleGetLabel;
    }

    private bool HandleGetVisible() {
      return true;
    }

    private string HandleGetLabel() {
      var l = MsoHost.RibbonName;
      return HostBase.HasUppercaseRibbonTabs? l.ToUpper() : l;
    }

    public override void RunOnPresChange(Presentation pres) => Invalidate();
  }
}
