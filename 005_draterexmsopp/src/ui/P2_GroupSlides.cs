using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P2_GroupSlides : UxControlGroup {
    public P2_GroupSlides() {
      Label = "Slides";
      Visible = false; 
    }
  }
}
