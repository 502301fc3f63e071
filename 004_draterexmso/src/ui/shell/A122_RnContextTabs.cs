/*
 * Declares the contextualTabs element under A12_Ribbon with Parent value 2, after tabs at 1. It
 * renders as an empty element, and each call builds a new instance.
 */
using System.Xml.Linq;


namespace draterex.mso.ui.shell
{
  [Parent(typeof(A12_Ribbon), 2)]
  public class A122_RnContextTabs: UxElement
  /// <summary>
  /// Contents of <contextualTabs> element of 
  /// <see cref="A12_Ribbon"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.TabType"/> 
  /// <see cref="Microsoft.Office.RibbonXML.TabsType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
      => new XElement(ns + "contextualTabs");
  }
}
