/*
 * Emits a ribbon group with its label, visibility and the matching callbacks.
 */
using draterex.mso.ui.constants;
using System;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlGroup : UxControl
	{
		public override XElement GetXElement()
			=> new XElement(ns + "group",
					GetAttr("label", Label),
					GetAttr("showLabel", ShowLabel),
					GetAttr("visible", Visible),
					GetCallback(EnumCallbacks.GetVisible, GetVisible),
					GetCallback(EnumCallbacks.GetLabel, GetLabel),
					GetId()
				);

		public string Label { get; set; }
		public bool? Visible { get; set; }
		public bool? ShowLabel { get; set; }

		public Func<bool> GetVisible { get; set; }
		/// <summary>
		/// Unlike the gallery, no default applies here: GetVisible must be assigned before
		/// visibility is requested, or the call throws.
		/// </summary>
		internal override bool GetVisibleInternal() => GetVisible.Invoke();

		public Func<string> GetLabel { get; set; }
		/// <summary>
		/// The same holds for GetLabel.
		/// </summary>
		internal override string GetLabelInternal() => GetLabel.Invoke();
	}
}
