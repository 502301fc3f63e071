/*
 * Builds a backstage category element from a label, a fixed visible flag, a getVisible callback
 * and the id returned by GetId.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using System;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsCategory : UxControl
    {
        public string Label { get; set; }

        public bool? Visible { get; set; }
        /// <summary>
        /// Protected, so only subclasses can supply the visibility callback; GetVisibleInternal
        /// invokes it directly, so it must be assigned first.
        /// </summary>
        protected Func<bool> GetVisible { get; set; }
        internal override bool GetVisibleInternal() => GetVisible();

        public override XElement GetXElement()
        {
            return new XElement(ns + "category", 
                GetAttr("label", Label),
                GetAttr("visible", Visible),

                GetCallback(EnumCallbacks.GetVisible, GetVisible),

                GetId()
            );
        }
    }
}
