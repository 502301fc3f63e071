/*
 * Emits a tab with its placement relative to built-in tabs, its label and visibility, and the
 * matching callbacks.
 */
using draterex.mso.ui.constants;
using System;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace draterex.mso.ui.ribbon
{
	public class UxControlTab : UxControl
	{
		public override XElement GetXElement()
		=> new XElement(ns + "tab",
				GetAttr("insertBeforeMso", InsertBeforeMso),
				GetAttr("insertAfterMso", InsertAfterMso),
				GetAttr("label", Label),
				GetAttr("visible", Visible),
				GetCallback(EnumCallbacks.GetVisible, GetVisible),
				GetCallback(EnumCallbacks.GetLabel, GetLabel),
				GetId()
			);

		/// <summary>
		/// Written as insertBeforeMso; it holds the idMso of the built-in tab to insert before.
		/// </summary>
		public string InsertBeforeMso { get; set; }
		public string InsertAfterMso { get; set; }
		public string Label { get; set; }
		public bool? Visible { get; set; }

		// callbacks
		public Func<bool> GetVisible { get; set; }
		/// <summary>
		/// GetVisible and GetLabel have no fallback, so each must be assigned before its callback
		/// fires.
		/// </summary>
		internal override bool GetVisibleInternal() => GetVisible.Invoke();

		public Func<string> GetLabel { get; set; }
		internal override string GetLabelInternal() => GetLabel.Invoke();
	}
}
