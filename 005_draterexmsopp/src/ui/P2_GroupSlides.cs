/*
 * Ribbon group labelled "Slides" that is attached to P_TabRibbon by attribute and starts out
 * hidden.
 */
using draterex.mso.ui.ribbon;
using draterex.mso.ui;

namespace draterex.mso.pp.ui {
  [Parent(typeof(P_TabRibbon), 2)]
  public class P2_GroupSlides : UxControlGroup {
    public P2_GroupSlides() {
      Label = "Slides";
      Visible = false; 
    }
  }
}
