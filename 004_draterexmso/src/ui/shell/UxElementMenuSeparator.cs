/*
 * Renders a menuSeparator element carrying the Title as its title attribute and the id from GetId.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.shell
{
  public class UxElementMenuSeparator : UxElement
  {
    public string Title { get; set; }

    public override XElement GetXElement()
      => new XElement(ns + "menuSeparator",
      GetAttr("title", Title),
      GetId());

    public UxElementMenuSeparator()
    { }
    public UxElementMenuSeparator(string title)
    {
      Title = title;
    }
  }
}
