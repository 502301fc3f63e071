/*
 * Extends the base group element with a helperText attribute, an error style when a warning is
 * flagged, and a getHelperText callback.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using System;
using draterex.mso.ui.extensions;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsGroup : UxControlGroup
    {
        public string HelperText { set; get; }

        public bool? HasWarning { set; get; }

        protected Func<string> GetHelperText { get; set; }
        internal override string GetHelperTextInternal() => GetHelperText();
        public override XElement GetXElement()
        {
            return base.GetXElement()
                .Content(
                GetAttr("helperText", HelperText),
                GetAttrWarning("style", HasWarning),

                GetCallback(EnumCallbacks.GetHelperText, GetHelperText));
        }

        /// <summary>
        /// True yields style="error"; false or null yields null, which XElement content skips, so
        /// no style attribute appears at all.
        /// </summary>
        private XAttribute GetAttrWarning(string key, bool? hasWarning)
        {
            return (hasWarning ?? false) ? new XAttribute(key, "error") : null;
        }
    }
}
