using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{

    public class BsGroupBox : UxElement
    {
        public string Expand { get; set; }
        public string Label { get; set; }
        public string Tag { get; set; }

        public override XElement GetXElement()
        {
            return new XElement(ns + "groupBox"
                , GetAttr("label", Label), GetId()
            );
        }
    }
}
