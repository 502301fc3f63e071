/*
 * Defines a backstage tab under A13_Backstage whose label and title both show the host's ribbon
 * name, inserted before the built-in ApplicationOptionsDialog item.
 */
using draterex.mso.ui.file;
using draterex.mso.host;
 
namespace draterex.mso.ui.shell
{ 
  [Parent(typeof(A13_Backstage), false)]
  class A132_BsTabDp : BsTab
  {
    private string ribbonName = MsoHost.RibbonName;

    internal A132_BsTabDp()
    {
      GetLabel = () => ribbonName;
      GetTitle = () => ribbonName;
      // Pins the first column to exactly 400 only when the host asks for column widths.
      if (HostBase.RequireBackstageColumnsWidths)
      {
          FirstColumnMinWidth = 400;
          FirstColumnMaxWidth = 400;
      }
      InsertBeforeMso = "ApplicationOptionsDialog";
    }
  }
}
