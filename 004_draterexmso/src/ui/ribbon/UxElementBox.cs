/*
 * Emits a box container with an optional boxStyle and an id.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxElementBox : UxElement
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "box"
				, GetAttr("boxStyle", this.BoxStyle)
				, GetId()
			);
		}

		public constants.EnumBoxStyle? BoxStyle { get; set; }

		/// <summary>
		/// An unset style gives null, which XElement skips; otherwise the enum member's name is
		/// written.
		/// </summary>
		private XAttribute GetAttr(string key, constants.EnumBoxStyle? val)
			=> val.HasValue ? new XAttribute(key, val.ToString()) : null;
	}
}
