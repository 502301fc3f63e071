using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.ui.ribbon;
using draterex.mso.pp.events;

namespace draterex.mso.pp.ui {
  public class P3_GroupInsert : UxControlGroup, IRunOnViewTypeChanged {
    public P3_GroupInsert() {
      Label = "Insert";
      GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster; 
    }
  }
}
