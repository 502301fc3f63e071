/*
 * Declares the root customUI element, the only section here with a null Parent. Its onLoad and
 * loadImage attributes name the OnLoad and LoadImage callbacks that Office calls on the add-in.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  [Parent(null)]
  public class A1_CustomUi : UxControl
    /// <summary>
    /// Contents of <customUI> element 
    /// replacing '{placeholder}'.
    /// </summary>
    /// <see cref="Microsoft.Office.RibbonXML.CustomUIType"/> 
    /// <seealso cref="https://learn.microsoft.com/en-us/previous-versions/office/developer/office-2010/aa725393(v=office.14)"/> 
  {
    public override XElement GetXElement()
    {
      return
        new XElement(ns + "customUI",
          new XAttribute("onLoad", "OnLoad"),
          new XAttribute("loadImage", "LoadImage")
          );
    }
  }
}
