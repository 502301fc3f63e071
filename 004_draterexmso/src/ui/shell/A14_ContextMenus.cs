/*
 * Declares the contextMenus section, rendered as an empty element. Its Parent value of 40 is the
 * highest among the sections under A1_CustomUi.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  [Parent(typeof(A1_CustomUi), 40)]
  public class A14_ContextMenus : UxElement
  /// <summary>
  /// Contents of <contextMenus> element of 
  /// <see cref="A1_CustomUi"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.TabType"/> 
  /// <see cref="Microsoft.Office.RibbonXML.TabsType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
      => new XElement(ns + "contextMenus");
  }
}
