/*
 * Describes a dialog box launcher. It builds a button with label, visibility, enabled and action
 * attributes and nests it inside a dialogBoxLauncher element. The id is placed on the inner
 * button, not on the wrapper.
 */
using System;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlButtonLauncher : UxControl {

        public override XElement GetXElement() {
            var button = new XElement(ns + "button",
                GetAttr("label", Label),
                GetCallback(EnumCallbacks.GetVisible, GetVisible),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetCallback(EnumCallbacks.OnAction, OnAction),
                GetId());
            // The returned root is the wrapper, so a parent group receives dialogBoxLauncher with
            // the button as its only child.
            return new XElement(ns + "dialogBoxLauncher", button);
        }

        public UxControlButtonLauncher() {
            // Without this default the label attribute would be omitted, since GetAttr drops null
            // strings.
            Label = "Button";
        }

        public string Label {
            get;
            set;
        }

        public Func<bool> GetVisible { get; set; }
        internal override bool GetVisibleInternal() => GetVisible.Invoke();

        public Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled.Invoke();

        public Action OnAction { get; set; }
        internal override void OnActionInternal() => OnAction.Invoke();
    }
}
