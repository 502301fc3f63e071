/*
 * Describes a dropdown whose items come through callbacks. The ribbon gets the count from
 * GetItemCount, then an id and label for each index through GetItemID and GetItemLabel. It reads
 * the current index through GetSelectedItemIndex and reports a choice through OnItemSelection.
 * Each callback is written only when its delegate is set.
 */
using System;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlDropDown : UxControl {
        /// <summary>
        /// Enabled is never written to the XML. Of the selection callbacks only GetSelectedItemIndex
        /// is supported; GetSelectedItemID is not. The selection handler is emitted as onAction
        /// instead of an attribute named after the enum.
        /// </summary>
        public override XElement GetXElement() {
            return new XElement(ns + "dropDown",
                GetAttr("expand", Expand),
                GetAttr("keytip", Keytip),
                GetAttr("label", Label),
                GetAttr("screentip", Screentip),
                GetAttr("sizeString", SizeString),
                GetAttr("supertip", Supertip),
                GetAttr("tag", Tag),
                GetAttr("visible", Visible),

                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetCallback(EnumCallbacks.GetItemCount, GetItemCount),
                GetCallback(EnumCallbacks.GetItemID, GetItemID),
                GetCallback(EnumCallbacks.GetItemLabel, GetItemLabel),                
                GetCallback(EnumCallbacks.GetSelectedItemIndex, GetSelectedItemIndex),
                GetCallback(callback: EnumCallbacks.OnItemSelection, attrName: "onAction", fn: OnItemSelection),
                GetId());
        }
        public bool? Enabled { get; set; }
        public bool? Expand { get; set; }
        public string Keytip { get; set; }
        public string Label { get; set; }
        public string Screentip { get; set; }
        public string SizeString { get; set; }
        public string Supertip { get; set; }
        public string Tag { get; set; }
        public bool? Visible { get; set; }

        public Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled.Invoke();

        public Func<int> GetItemCount { get; set; }
        /// <summary>
        /// A null GetItemCount never gets a getItemCount attribute, so the ribbon has no count to
        /// ask for.
        /// </summary>
        internal override int GetItemCountInternal() => GetItemCount.Invoke();

        public Func<int, string> GetItemID { get; set; }
        internal override string GetItemIDInternal(int index) => GetItemID.Invoke(index);

        public Action<string, int> OnItemSelection { get; set; }
        /// <summary>
        /// Receives the chosen item's id and its index, as passed from the ribbon's selection
        /// callback.
        /// </summary>
        internal override void OnItemSelectionInternal(string itemID, int itemIndex) => OnItemSelection.Invoke(itemID, itemIndex);

        public Func<int, string> GetItemLabel { get; set; }
        internal override string GetItemLabelInternal(int index) => GetItemLabel.Invoke(index);

        public Func<int> GetSelectedItemIndex { get; set; }
        /// <summary>
        /// The returned index marks which item is shown as selected.
        /// </summary>
        internal override int GetSelectedItemIndexInternal() => GetSelectedItemIndex.Invoke();
    }
}
