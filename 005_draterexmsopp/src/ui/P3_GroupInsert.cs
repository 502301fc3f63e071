/*
 * Ribbon group labelled "Insert" on P_TabRibbon whose visibility is computed from the current view
 * type.
 */
using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.ui.ribbon;
using draterex.mso.pp.events;
using draterex.mso.ui;

namespace draterex.mso.pp.ui {
  [Parent(typeof(P_TabRibbon), 3)]
  public class P3_GroupInsert : UxControlGroup, IRunOnViewTypeChanged {
    public P3_GroupInsert() {
      Label = "Insert";
      // This is false only while the last recorded view type is Slide Master, so the group shows
      // in every other view.
      GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster; 
    }
  }
}
