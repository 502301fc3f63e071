/*
 * Models a clickable backstage hyperlink: GetXElement writes label, tips, target and visibility as
 * attributes and wires five callbacks, while the Internal overrides forward each callback from the
 * host to the matching delegate.
 */
using System;
using draterex.mso.ui.constants;
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsHyperlink : UxControl
    {

        public BsHyperlink() { }
        /// <summary>
        /// Target is optional, so a hyperlink built from a label alone keeps Target null.
        /// </summary>
        public BsHyperlink(string label, string target = null)
        {
            Label = label;
            Target = target;
        }

        public override XElement GetXElement()
        {
            return new XElement(ns + "hyperlink",
                GetAttr("label", Label),
                GetAttr("screentip", Screentip),
                GetAttr("supertip", Supertip),
                GetAttr("target", Target),

                GetAttr("visible", Visible),

                GetCallback(EnumCallbacks.OnAction, OnAction),
                GetCallback(EnumCallbacks.GetVisible, GetVisible),
                GetCallback(EnumCallbacks.GetEnabled, GetEnabled),
                GetCallback(EnumCallbacks.GetLabel, GetLabel),
                GetCallback(EnumCallbacks.GetScreentip, GetScreentip),

                GetId()
            );
        }

        public string Label { get; set; }
        public string Screentip { get; set; }
        public string Supertip { get; set; }
        public string Target { get; set; }

        /// <summary>
        /// OnActionInternal invokes this delegate directly, so it must be assigned before that
        /// method runs.
        /// </summary>
        public Action OnAction { get; set; }
        internal override void OnActionInternal() => OnAction();

        /// <summary>
        /// Enabled state reaches the element only through this callback; no static enabled
        /// attribute is written.
        /// </summary>
        public Func<bool> GetEnabled { get; set; }
        internal override bool GetEnabledInternal() => GetEnabled();

        public Func<string> GetScreentip { get; set; }
        internal override string GetScreentipInternal() => GetScreentip();

        public bool? Visible { get; set; }
        /// <summary>
        /// Unlike the other delegates this one is protected, so only subclasses can supply dynamic
        /// visibility.
        /// </summary>
        protected Func<bool> GetVisible { get; set; }
        internal override bool GetVisibleInternal() => GetVisible();

        public Func<string> GetLabel { get; set; }
        internal override string GetLabelInternal() => GetLabel();

    }
}
