/*
 * Ribbon control group labelled "Colors"; its constructor only sets the label.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P4_GroupColors : UxControlGroup {
    public P4_GroupColors() {
      Label = "Colors";
    }
  }
}
