/*
 * Declares the ribbon section under A1_CustomUi with Parent value 20, rendered as an empty ribbon
 * element. It derives from UxControl rather than UxElement.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  [Parent(typeof(A1_CustomUi), 20)]
  public class A12_Ribbon : UxControl
  /// <summary>
  /// Contents of <ribbon> element of 
  /// <see cref="A1_CustomUi"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.RibbonType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
      => new XElement(ns + "ribbon");
  }
}
