/*
 * Emits an empty bottomItems element under the inherited namespace ns.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.file
{
	public class BsBottomItems : UxElement
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "bottomItems");
		}
	}
}
