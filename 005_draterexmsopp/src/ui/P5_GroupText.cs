/*
 * Ribbon control group whose constructor only sets its "Text && References" label.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P5_GroupText : UxControlGroup {
    public P5_GroupText() {
        Label = "Text && References";
    }
  }
}
