/*
 * Emits a splitButton with size and enabled state, plus enabled and visibility callbacks.
 */
using draterex.mso.ui.constants;
using System;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlSplitButton : UxControl
	{
		public override XElement GetXElement()
			=> new XElement(ns + "splitButton",
				GetAttr("size", Size),
				GetAttr("enabled", Enabled),
				GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
				GetCallback(EnumCallbacks.GetVisible, GetVisible),
				GetId()
				);

		public EnumSize? Size { get; set; }
		public bool? Enabled { get; set; }

		public Func<bool> GetVisible { get; set; }
		/// <summary>
		/// Both callbacks fall back to true when no delegate is set, so the button stays visible
		/// and enabled by default.
		/// </summary>
		internal override bool GetVisibleInternal() => GetVisible?.Invoke() ?? true;

		public Func<bool> GetEnabled { get; set; }
		internal override bool GetEnabledInternal() => GetEnabled?.Invoke() ?? true;
	}
}
