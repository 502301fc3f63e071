/*
 * Extends the ribbon button XML by adding an isDefinitive flag and an optional style attribute to
 * the base element.
 */
using draterex.mso.ui.constants;
using draterex.mso.ui.extensions;
using System.Xml.Linq;

namespace draterex.mso.ui.file
{
	public class BsButton : ribbon.UxControlButton
	{
		public override XElement GetXElement()
		{
			return base.GetXElement().
				Content(
					base.GetAttr("isDefinitive", IsDefinitive),
					this.GetAttr("style", Style)
				);
		}

		public bool IsDefinitive { get; set; }

		public EnumButtonStyle? Style { get; set; }

		/// <summary>
		/// Returns null when no style is set, and XElement content skips null, so the style
		/// attribute is then left out.
		/// </summary>
		private XAttribute GetAttr(string key, EnumButtonStyle? val)
		{
			XAttribute xa = null;
			if (val != null) xa = new XAttribute(key, val.Value);
			return xa;
		}
	}
}
