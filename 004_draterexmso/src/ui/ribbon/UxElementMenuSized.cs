/*
 * Emits a menu element with an id and an optional itemSize for its entries.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxElementMenuSized : UxElement
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "menu"
				, GetAttr("itemSize", this.ItemSize)
				, GetId()
			);
		}

		public EnumSize? ItemSize { get; set; }
	}
}
