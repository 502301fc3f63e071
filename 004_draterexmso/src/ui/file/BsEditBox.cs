/*
 * Describes a backstage edit box and writes its label, alignment, expansion, enabled, keytip,
 * length, size, tag and visibility settings as attributes of an editBox element.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsEditBox : UxControl
    {
        public string Label { get; set; }
        public EnumAlign? AlignLabel { get; set; }
        public EnumLayoutExpand? Expand { get; set; }

        public bool? Enabled { get; set; }
        public string Keytip { get; set; }
        /// <summary>
        /// Held as text, so the value reaches the maxLength attribute as given, with no numeric
        /// check here.
        /// </summary>
        public string MaxLength { get; set; }
        public string SizeString { get; set; }
        public string Tag { get; set; }

        public bool? Visible { get; set; }

        public override XElement GetXElement()
        {
            // LINQ to XML keeps attributes in argument order, so the output lists them as written
            // here, ending with the id.
            return new XElement(ns + "editBox", 
                GetAttr("alignLabel", AlignLabel), 
                GetAttr("expand", Expand),
                GetAttr("label", Label), 

                GetAttr("enabled", Enabled),
                GetAttr("keytip", Keytip),
                GetAttr("maxLength", MaxLength),
                GetAttr("sizeString", SizeString),
                GetAttr("tag", Tag),
               
                GetAttr("visible", Visible),

                GetId()
            );
        }
    }
}
