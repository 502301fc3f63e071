/*
 * Emits a contextMenu element identified by IdMso, with an optional enabled flag and no id
 * attribute.
 */
using System;
using System.Xml.Linq;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.ribbon
{
	public class UxControlMenuContext : UxControlWithImage
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "contextMenu",
				GetAttr("enabled", Enabled),
				GetAttr("idMso", IdMso)
				);
		}

		public bool? Enabled { get; set; }

		public Func<bool> GetEnabled { get; set; }
		/// <summary>
		/// There is no fallback here: GetEnabled must be assigned.
		/// </summary>
		internal override bool GetEnabledInternal() => GetEnabled.Invoke();
	}

}
