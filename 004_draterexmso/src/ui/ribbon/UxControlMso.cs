/*
 * Emits a control element that reuses a built-in command by its IdMso, with optional label,
 * showLabel and size.
 */
using draterex.mso.ui.constants;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	/// <summary>
	/// ActionMso element
	/// </summary>
	public class UxControlMso : UxElement
	{
		public UxControlMso() { }
		public UxControlMso(string idMso)
		{
			IdMso = idMso;
		}

		public override XElement GetXElement()
		{
			return new XElement(ns + "control",
					GetAttr("label", Label),
					GetAttr("showLabel", ShowLabel),
					GetAttr("size", Size),
					new XAttribute("idMso", IdMso)
				);
		}

		/// <summary>
		/// Запоминает id актион-функции и позволяет строить элемент
		/// </summary>
		public string IdMso { get; set; }

		public string Label { get; set; }
		public bool? ShowLabel { get; set; }
		public EnumSize? Size { get; set; }
	}
}
