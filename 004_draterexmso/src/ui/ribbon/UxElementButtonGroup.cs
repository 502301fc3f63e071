/*
 * Emits a buttonGroup element that carries only the id.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxElementButtonGroup : UxElement
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "buttonGroup", GetId());
		}
	}
}
