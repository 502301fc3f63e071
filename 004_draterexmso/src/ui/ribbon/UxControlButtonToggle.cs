/*
 * Describes a toggle button. GetPressed reports its state to the ribbon. A click is routed as
 * onAction="ToggleOnAction", so ToggleOnActionInternal receives the new pressed state and hands it
 * to the ToggleOnAction delegate. Static label, size, description and enabled attributes are
 * written only when set.
 */
using System;
using System.Xml.Linq;
using draterex.infra.exceptions;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlButtonToggle : UxControlWithImage {
        public override XElement GetXElement() {
            return new XElement(ns + "toggleButton",
                GetAttr("label", Label),
                GetAttr("size", Size),
                GetAttr("description", Description),
                GetAttr("enabled", Enabled),
                GetAttrImage(),
                GetCallback(EnumCallbacks.GetPressed, GetPressed),
                GetCallback(EnumCallbacks.OnAction, EnumCallbacks.ToggleOnAction, ToggleOnAction),
                GetCallback(EnumCallbacks.GetVisible, GetVisible),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetId());
        }

        public string Description { get; set; }
        public bool? Enabled { get; set; }
        public string Label { get; set; }
        public EnumSize? Size { get; set; }

        public Func<bool> GetVisible { get; set; }
        internal override bool GetVisibleInternal() => GetVisible.Invoke();

        public Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled.Invoke();

        public Func<bool> GetPressed { get; set; }
        internal override bool GetPressedInternal() => GetPressed.Invoke();

        public Action<bool> ToggleOnAction { get; set; }
        /// <summary>
        /// pressed is the state after the click, as passed through from the ribbon's callback.
        /// </summary>
        internal override void ToggleOnActionInternal(bool pressed) => ToggleOnAction.Invoke(pressed);
    }

}
