/*
 * Ribbon group labelled "Arrange && Size" that is attached to P_TabRibbon by attribute and starts
 * out hidden.
 */
using draterex.mso.ui.ribbon;
using draterex.mso.ui;

namespace draterex.mso.pp.ui {
  [Parent(typeof(P_TabRibbon), 7)]
  public class P7_GroupArrange : UxControlGroup {
    public P7_GroupArrange() {    
      Label = "Arrange && Size";
      Visible = false; 
    }
  }
}
