/*
 * Builds a dynamicMenu whose entries are produced on request rather than stored in the ribbon XML.
 * The element declares a content callback. When it fires, HandleGetContent lets GetItems fill
 * Items, then writes them inside a bare menu element and returns that XML as text.
 */
using draterex.mso.ui.constants;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlMenuDynamic : UxControlWithImage
	{
		public List<UxElement> Items { get; set; } = new List<UxElement>();

		public UxControlMenuDynamic()
		{
			// Label defaults to "dynamic menu", so the control shows text before a caller sets
			// one.
			Label = "dynamic menu";
			GetContent = HandleGetContent;
		}

		public bool? Visible { get; set; }

		public EnumSize? Size { get; set; }

		public string Description { get; set; }

		public string InsertAfterMso { get; set; }

		public string Keytip { get; set; }

		public string Label { get; set; }

		public string Screentip { get; set; }

		public string Supertip { get; set; }

		public bool? ShowImage { get; set; }
		public bool? InvalidateContentOnDrop { get; set; }
		public Func<bool> GetEnabled { get; set; }
		internal override bool GetEnabledInternal() => GetEnabled.Invoke();

		public Func<string> GetContent { get; set; }
		internal override string GetContentInternal() => GetContent.Invoke();

		public Action GetItems { get; set; }
		protected string HandleGetContent()
		{
			// Items is not cleared here, so entries added on earlier calls stay in the menu unless
			// ClearItems runs first.
			GetItems?.Invoke();
			var xe = new UxElementMenu().GetXElement();
			// Items are appended in list order, without any SortIndex sorting.
			foreach (var item in Items)
			{
				xe.Add(item.GetXElement());
			}
			return xe.ToString();
		}

		public override XElement GetXElement()
			=> new XElement(ns + "dynamicMenu",
				GetAttr("visible", Visible),
				GetAttr("label", Label),
				GetAttr("screentip", Screentip),
				GetAttr("supertip", Supertip),
				GetAttr("description", Description),
				GetAttrImage(true),
				GetAttr("size", Size),
				GetAttr("insertAfterMso", InsertAfterMso),
				GetAttr("keytip", Keytip),
				GetAttr("showImage", ShowImage),
				GetAttr("invalidateContentOnDrop", InvalidateContentOnDrop),
				GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
				GetCallback(EnumCallbacks.GetContent, true),
				GetId()
				);

		protected void ClearItems()
		{
			Items.Clear();
		}
	}
}
