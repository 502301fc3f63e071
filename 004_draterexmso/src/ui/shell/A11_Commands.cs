/*
 * Declares the commands section of customUI, rendered as an empty commands element, attached under
 * A1_CustomUi with Parent value 10.
 */
using System.Xml.Linq;


namespace draterex.mso.ui.shell
{
  [Parent(typeof(A1_CustomUi), 10)]
  public class A11_Commands: UxElement
  /// <summary>
  /// Contents of <commands> element of 
  /// <see cref="A1_CustomUi"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.CommandsType"/> 
  /// <see cref="Microsoft.Office.RibbonXML.BackstageType"/> 
  /// <see cref="Microsoft.Office.RibbonXML.ContextMenusType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    /// <summary>
    /// Returns a new childless element on every call, so content added to one result never reaches
    /// another.
    /// </summary>
    public override XElement GetXElement()
      => new XElement(ns + "commands");
  }
}
