/*
 * Describes a check box. It writes the label plus getEnabled, getPressed and a routed onAction,
 * each only when its delegate is set. The label defaults to "Checkbox".
 */
using System;
using System.Xml.Linq;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlCheckbox : UxControl {
        public override XElement GetXElement() {
            return new XElement(ns + "checkBox",
                GetAttr("label", Label),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetCallback(EnumCallbacks.GetPressed, GetPressed),
                GetCallback(EnumCallbacks.OnAction, EnumCallbacks.ToggleOnAction, ToggleOnAction),
                GetId());
        }
        public UxControlCheckbox() {
            Label = "Checkbox";
        }

        public string Label { get; set; }

        /// <summary>
        /// These delegates are protected, so only a subclass can assign them. Without a subclass no
        /// callbacks are written.
        /// </summary>
        protected Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled.Invoke();

        protected Func<bool> GetPressed { get; set; }
        internal override bool GetPressedInternal() => GetPressed.Invoke();

        protected Action<bool> ToggleOnAction { get; set; }
        internal override void ToggleOnActionInternal(bool pressed) => ToggleOnAction.Invoke(pressed);
    }
}
