/*
 * Takes the element built by UxControlDropDown and passes an alignLabel attribute to it through
 * the Content extension.
 */
using System.Xml.Linq;
using draterex.mso.ui.extensions;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsDropDown : UxControlDropDown
    {
        public EnumAlign? AlignLabel { set; get; }

        public override XElement GetXElement() => base.GetXElement().Content(
            GetAttr("alignLabel", AlignLabel));
    }
}
