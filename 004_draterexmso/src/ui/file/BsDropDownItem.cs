/*
 * Produces an item element with what GetId returns and the Label.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsDropDownItem : UxControl
    {
        public string Label { get; set; }

        public override XElement GetXElement() =>
            new XElement(ns + "item", 
                GetId(),
                GetAttr("label", Label)
            );
    }
}
