/*
 * Declares the backstage section under A1_CustomUi with Parent value 30, rendered empty. ExpandIds
 * never gives this element name an id.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  [Parent(typeof(A1_CustomUi), 30)]
  public class A13_Backstage: UxElement
  /// <summary>
  /// Contents of <backstage> element of 
  /// <see cref="A1_CustomUi"/> element.
  /// </summary>
  /// <see cref="Microsoft.Office.RibbonXML.BackstageType"/> 
  /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
      => new XElement(ns + "backstage");
  }
}
