/*
 * Describes a ribbon button. Plain properties become static XML attributes, and null values are
 * left out. Each delegate property adds its callback attribute only when set. The matching
 * Internal override forwards the ribbon's callback to that delegate. The image comes from
 * GetAttrImage, so ImageData yields getImage and otherwise ImageMso yields imageMso.
 */
using System;
using System.Xml.Linq;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlButton : UxControlWithImage {
        public override XElement GetXElement() {
            // The element name is qualified with the custom UI namespace from the base. The id
            // attribute comes from GetId, which subclasses may replace.
            return new XElement(ns + "button",
                GetAttr("label", Label),
                GetAttr("size", Size),
                GetAttr("screentip", Screentip),
                GetAttr("supertip", Supertip),
                GetAttr("description", Description),
                GetAttr("visible", Visible),
                GetAttr("enabled", Enabled),
                GetAttr("showLabel", ShowLabel),
                GetAttr("insertBeforeMso", InsertBeforeMso),
                GetAttr("insertAfterMso", InsertAfterMso),
                GetAttrImage(),
                GetCallback(EnumCallbacks.OnAction, OnAction),
                GetCallback(EnumCallbacks.GetLabel, GetLabel),
                GetCallback(EnumCallbacks.GetScreentip, GetScreentip),
                GetCallback(EnumCallbacks.GetSupertip, GetSupertip),
                GetCallback(EnumCallbacks.GetDescription, GetDescription),
                GetCallback(EnumCallbacks.GetVisible, GetVisible),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),

                GetId());
        }

        public UxControlButton() {
        }

        public string Label { get; set; }

        public string Description { get; set; }
        /// <summary>
        /// The nullable property types let an unset value drop the attribute entirely, instead of
        /// writing a default such as false.
        /// </summary>
        public EnumSize? Size { get; set; }
        public bool? Visible { get; set; }
        public bool? Enabled { get; set; }
        public bool? ShowLabel { get; set; }
        public string Screentip { get; set; }
        public string Supertip { get; set; }
        /// <summary>
        /// InsertBeforeMso and InsertAfterMso take the id of a built-in control that this button is
        /// placed next to.
        /// </summary>
        public string InsertBeforeMso { get; set; }
        public string InsertAfterMso { get; set; }

        #region
        public Func<bool> GetVisible { get; set; }
        /// <summary>
        /// Invoke on a null delegate throws NullReferenceException. GetXElement writes getVisible
        /// only when GetVisible is set, which is what pairs the callback with a delegate. The same
        /// pairing holds for each Internal method below.
        /// </summary>
        internal override bool GetVisibleInternal() => GetVisible.Invoke();

        public Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled.Invoke();

        public Func<string> GetLabel { get; set; }
        internal override string GetLabelInternal() => GetLabel.Invoke();

        public Func<string> GetSupertip { get; set; }
        internal override string GetSupertipInternal() => GetSupertip.Invoke();

        public Func<string> GetScreentip { get; set; }
        internal override string GetScreentipInternal() => GetScreentip.Invoke();

        public Func<string> GetDescription { get; set; }
        internal override string GetDescriptionInternal() => GetDescription.Invoke();

        public Action OnAction { get; set; }
        /// <summary>
        /// OnAction carries no arguments, so the delegate cannot tell which control fired.
        /// </summary>
        internal override void OnActionInternal() => OnAction.Invoke();

        #endregion

    }
}
