/*
 * Ribbon control group labelled "Master" that starts out hidden.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P1_GroupMaster : UxControlGroup {
    public P1_GroupMaster() {
      Label = "Master";
      Visible = false; 
    }
  }
}
