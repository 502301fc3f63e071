/*
 * Declares the tabs element under A12_Ribbon with Parent value 1, ahead of contextualTabs at 2; it
 * renders as an empty element.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  [Parent(typeof(A12_Ribbon), 1)]
  public class A121_RnTabs : UxElement
  /// <summary>
  /// Contents of <tabs> element of 
  /// <see cref="A12_Ribbon"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.TabsType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
      => new XElement(ns + "tabs");
  }
}
