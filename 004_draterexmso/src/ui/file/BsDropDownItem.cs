/*
 * Produces an item element whose only content is what GetId returns; Label is held on the object.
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
                GetId()
            );
    }
}
