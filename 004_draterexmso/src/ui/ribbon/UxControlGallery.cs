/*
 * Describes a gallery control as XML and forwards its callbacks to assignable delegates.
 * GetXElement writes the configured properties plus callback attributes, and always adds onAction
 * naming the collection action. The internal overrides pass each callback to its delegate.
 * Visibility and enabled state fall back to true when no delegate is set. Item count, image,
 * screentip and supertip call their delegates directly, so these must be assigned before items are
 * requested.
 */
using draterex.infra.services;
using draterex.mso.ui.constants;
using System;
using System.Drawing;
using System.Xml.Linq;

namespace draterex.mso.ui.ribbon
{
	public class UxControlGallery : UxControlWithImage
	{
		public override XElement GetXElement()
		{
			return new XElement(ns + "gallery",
					GetAttr("columns", Columns),
					GetAttr("description", Description),
					GetAttrImage(true),
					GetAttr("invalidateContentOnDrop", InvalidateContentOnDrop),
					GetAttr("itemHeight", ItemHeight),
					GetAttr("itemWidth", ItemWidth),
					GetAttr("keytip", Keytip),
					GetAttr("label", Label),
					GetAttr("rows", Rows),
					GetAttr("screentip", Screentip),
					GetAttr("showItemLabel", ShowItemLabel),
					GetAttr("showLabel", ShowLabel),
					GetAttr("size", Size),
					GetAttr("supertip", Supertip),
					GetAttr("visible", Visible),
					GetCallback(EnumCallbacks.GetVisible, GetVisible),
					GetCallback(EnumCallbacks.GetEnabled),
					GetCallback(EnumCallbacks.GetItemCount, GetItemCount),
					GetCallback(EnumCallbacks.GetItemImage, GetItemImage),
					GetCallback(EnumCallbacks.GetItemScreentip, GetItemScreentip),
					GetCallback(EnumCallbacks.GetItemSupertip, GetItemSupertip),
					new XAttribute("onAction", EnumCallbacks.CollectionOnAction),
					GetId()
				);
		}

		public int? Columns { get; set; }
		public string Description { get; set; }
		public bool? InvalidateContentOnDrop { get; set; }
		public int? ItemHeight { get; set; }
		public int? ItemWidth { get; set; }
		public string Keytip { get; set; }
		public string Label { get; set; }
		public int? Rows { get; set; }
		public string Screentip { get; set; }
		public bool? ShowItemLabel { get; set; }
		public bool? ShowLabel { get; set; }
		public string Supertip { get; set; }
		public EnumSize? Size { get; set; }
		public bool? Visible { get; set; }

		#region Getters

		public Func<bool> GetVisible { get; set; }
		/// <summary>
		/// An unset GetVisible yields true, so the gallery stays visible by default.
		/// </summary>
		internal override bool GetVisibleInternal() => GetVisible?.Invoke() ?? true;

		public Func<bool> GetEnabled { get; set; }
		internal override bool GetEnabledInternal() => GetEnabled?.Invoke() ?? true;

		public Func<int> GetItemCount { get; set; }
		/// <summary>
		/// There is no fallback here: an unassigned GetItemCount throws NullReferenceException on
		/// the first count request.
		/// </summary>
		internal override int GetItemCountInternal() => GetItemCount.Invoke();

		public Func<int, Bitmap> GetItemImage { get; set; }
		/// <summary>
		/// Passes the requested item index straight to the delegate; with no delegate set, this
		/// call throws.
		/// </summary>
		internal override Bitmap GetItemImageInternal(int index) => GetItemImage.Invoke(index);

		public Func<int, string> GetItemScreentip { get; set; }
		internal override string GetItemScreenTipInternal(int index) => GetItemScreentip.Invoke(index);

		public Func<int, string> GetItemSupertip { get; set; }
		internal override string GetItemSuperTipInternal(int index) => GetItemSupertip.Invoke(index);

		/// <summary>
		/// The default handler only logs the selected id through the info message service; assign a
		/// delegate to act on a selection.
		/// </summary>
		public Action<string, int> CollectionOnAction { get; set; }
			= (selectedId, selectedIndex) => draterex.infra.services.Message.Msg.Info("Gallery control {0} is clicked", selectedId);
		internal override void CollectionOnActionInternal(string selectedId, int selectedIndex)
			=> CollectionOnAction.Invoke(selectedId, selectedIndex);
		#endregion
	}
}
