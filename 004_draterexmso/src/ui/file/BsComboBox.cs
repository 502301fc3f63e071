/*
 * Combo box control whose element comes entirely from UxControl's GetXElement; this class only
 * adds label, state, size and alignment properties.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsComboBox : UxControl
    {
        public override XElement GetXElement()
        {
            return base.GetXElement();
        }

        public string Label { get; set; }
        public bool Enabled { get; set; }
        public string Keytip { get; set; }
        public string SizeString { get; set; }
        public bool Visible { get; set; }
        public bool Expand { get; set; }
        public string AlignLabel { get; set; }



    }
}
