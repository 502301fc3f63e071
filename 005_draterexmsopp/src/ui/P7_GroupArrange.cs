using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui {
  public class P7_GroupArrange : UxControlGroup {
    public P7_GroupArrange() {    
      Label = "Arrange && Size";
      Visible = false; 
    }
  }
}
