/*
 * Command collection whose element comes entirely from UxControl's GetXElement, with nothing added
 * here.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;
using draterex.mso.ui.extensions;

namespace draterex.mso.ui.file
{
    public class BsCommands : UxControl
    {
        public override XElement GetXElement()
        {
            return base.GetXElement();
        }
    }
}
