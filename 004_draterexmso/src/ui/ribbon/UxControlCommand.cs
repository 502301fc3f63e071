/*
 * Repurposes a built-in command given by its idMso. The element always carries
 * onAction="OnActionRepurposed". Calls on it reach OnActionRepurposed through the Internal
 * override. Label is written when set; Size is never written.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using draterex.infra.exceptions;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.ribbon {
    public class UxControlCommand : UxControl {
        /// <summary>
        /// The idMso also becomes the base Id, so equality and hashing use it.
        /// </summary>
        public UxControlCommand(string idMso) : base(idMso) {
            this.IdMso = idMso;
        }

        public override XElement GetXElement() {
            return new XElement(ns + "command",
                new XAttribute("onAction", "OnActionRepurposed"),
                GetAttr("label", Label),
                GetId());
        }
        public string Label { get; set; }
        public EnumSize Size { get; set; }
        /// <summary>
        /// A null IdMso throws AppException here, while the XML is being built.
        /// </summary>
        protected override XAttribute GetId() {
            if (IdMso == null) throw new AppException("IdMso is null!");
            return new XAttribute("idMso", IdMso);
        }

        protected virtual void OnActionRepurposed(ref bool CancelDefault) {
            // Leaving CancelDefault false lets the built-in action run as well. A subclass can set
            // it to true to stop it.
            CancelDefault = false;
        }

        internal override void OnActionRepurposedInternal(ref bool CancelDefault) {
            OnActionRepurposed(ref CancelDefault);
        }
    }
}
