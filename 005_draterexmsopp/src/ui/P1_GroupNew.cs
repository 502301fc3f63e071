/*
 * Ribbon control group whose constructor only assigns its label text.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P1_GroupNew : UxControlGroup {
    public P1_GroupNew() {
        Label = "New && Master";
        Label = "Slides && Layout";
    }
  }
}
