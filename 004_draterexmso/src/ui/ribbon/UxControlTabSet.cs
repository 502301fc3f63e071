/*
 * Emits a tabSet element with a required IdMso and optional visibility; XAttribute rejects a null
 * IdMso.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlTabSet : UxElement
	{
		public override XElement GetXElement()
			=> new XElement(ns + "tabSet",
				new XAttribute("idMso", IdMso),
				GetAttr("visible", Visible)
				);

		public string IdMso { get; set; }
		public bool? Visible { get; set; }
	}
}
