/*
 * Defines a backstage text label whose element carries the static label, the getLabel and
 * getVisible callbacks, and the id from GetId.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsLabelControl : UxControl
    {
        public BsLabelControl()
        {
        }

        /// <summary>
        /// Convenience constructor for a fixed label; BsLabelControlEmpty uses the parameterless
        /// constructor instead and sets Label itself.
        /// </summary>
        public BsLabelControl(string label)
        {
            Label = label;
        }

        public string Label { get; set; }
        public string AlignLabel { get; set; }
        public bool Enabled { get; set; }

        public bool Visible { get; set; }
        public bool Expand { get; set; }
        public bool NoWrap { get; set; }


        public System.Func<bool> GetVisible { get; set; }

        /// <summary>
        /// Answers the visibility query by invoking GetVisible directly, so it must not run while
        /// GetVisible is null.
        /// </summary>
        internal override bool GetVisibleInternal()
        {
            return GetVisible();
        }

        public System.Func<string> GetLabel { get; set; }

        internal override string GetLabelInternal()
        {
            return GetLabel();
        }

        public override XElement GetXElement()
        {
            return new XElement(ns + "labelControl",
                GetAttr("label", Label),
                GetCallback(EnumCallbacks.GetLabel, GetLabel),
                GetCallback(EnumCallbacks.GetVisible, GetVisible),
                GetId()
            );
        }
    }
}
