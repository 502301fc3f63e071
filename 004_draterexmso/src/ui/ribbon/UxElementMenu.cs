/*
 * A bare menu element; UxControlMenuDynamic wraps its dynamic items in it.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxElementMenu : UxElement
	{
		public override XElement GetXElement()
			=> new XElement(ns + "menu");
	}
}
