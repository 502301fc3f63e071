/*
 * Writes a reduced button element with only showLabel, label, tips, image, getEnabled and
 * onAction. Other inherited properties and delegates such as Size, Visible or GetLabel can be set
 * but are never written. The label defaults to "Button".
 */
using System.Xml.Linq;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlButtonRibbon : UxControlButton {
        public UxControlButtonRibbon() {
            Label = "Button";
        }
        public override XElement GetXElement() {
            return new XElement(ns + "button",
                GetAttr("showLabel", ShowLabel),
                GetAttr("label", Label),
                GetAttr("screentip", Screentip),
                GetAttr("supertip", Supertip),
                GetAttrImage(),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetCallback(EnumCallbacks.OnAction, OnAction),
                GetId());
        }
    }
}
