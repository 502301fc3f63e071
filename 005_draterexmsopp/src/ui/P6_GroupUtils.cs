/*
 * Ribbon group labelled "Utils" on P_TabRibbon that hides whenever the last recorded view type is
 * Slide Master.
 */
using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.ui.ribbon;
using draterex.mso.pp.events;
using draterex.mso.ui;

namespace draterex.mso.pp.ui {
  [Parent(typeof(P_TabRibbon), 6)]
  public class P6_GroupUtils : UxControlGroup, IRunOnViewTypeChanged {
    public P6_GroupUtils() {
      Label = "Utils";
      // This uses the same rule as the Insert group: any view other than Slide Master makes the
      // group visible.
      GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster; 
    }
  }
}
