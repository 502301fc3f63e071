/*
 * A second ribbon group labelled "Utils", with no parent attribute or visibility rule of its own.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P8_GroupUtils : UxControlGroup {
    public P8_GroupUtils() {
      Label = "Utils";
    }
  }
}
