/*
 * Emits an item element with label, screentip and image attributes and an id.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlItem : UxControlWithImage
	{
		public override XElement GetXElement()
			=> new XElement(ns + "item",
				GetAttr("label", Label),
				GetAttr("screentip", Screentip),
				GetAttrImage(false),
				GetId()
			);

		/// <summary>
		/// UxGalleryOfPngItem sets Label and Screentip from the second dash-separated part of the
		/// file name.
		/// </summary>
		public string Label { get; set; }
		public string Screentip { get; set; }
		public string Supertip { get; set; }
	}
}
