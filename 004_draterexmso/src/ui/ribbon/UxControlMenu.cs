/*
 * Emits a menu element with label, size, item size, image and enabled state, plus an enabled
 * callback.
 */
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;
using System;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlMenu : UxControlWithImage
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "menu",
				GetAttr("label", Label),
				GetAttr("showLabel", ShowLabel),
				GetAttr("supertip", Supertip),
				GetAttrImage(true),
				GetAttr("enabled", Enabled),
				GetAttr("size", Size),
				GetAttr("itemSize", ItemSize),
				GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
				GetId()
				);
		}

		public string Label { get; set; }
		public bool? ShowLabel { get; set; }
		public string Supertip { get; set; }
		public EnumSize? Size { get; set; }
		public EnumSize? ItemSize { get; set; }
		public bool? Enabled { get; set; }

		public Func<bool> GetEnabled { get; set; }
		/// <summary>
		/// Invokes GetEnabled with no fallback, so it must be set before the enabled state is
		/// requested.
		/// </summary>
		internal override bool GetEnabledInternal() => GetEnabled.Invoke();
	}
}
