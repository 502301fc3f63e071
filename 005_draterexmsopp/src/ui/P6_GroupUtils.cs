using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.ui.ribbon;
using draterex.mso.pp.events;

namespace draterex.mso.pp.ui {
  public class P6_GroupUtils : UxControlGroup, IRunOnViewTypeChanged {
    public P6_GroupUtils() {
      Label = "Utils";
      GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster; 
    }
  }
}
