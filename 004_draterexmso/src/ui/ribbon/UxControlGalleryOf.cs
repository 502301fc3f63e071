/*
 * A gallery whose child elements come from a typed item list, emitted in SortIndex order.
 */
using draterex.mso.ui.extensions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlGalleryOf<T> : UxControlGallery where T : UxElement
	{
		protected List<T> Items { get; set; } = new List<T>();

		public override XElement GetXElement()
		{
			// OrderBy is stable, so items that share a SortIndex keep their insertion order.
			var xItems = Items.OrderBy(i => i.SortIndex)
				.Select(i => i.GetXElement());
			return
				base.GetXElement().
			    Content(xItems);
		}
	}
}
