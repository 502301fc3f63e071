/*
 * Holds an optional enabled flag for a backstage command; GetXElement returns null, so no element
 * of its own is built.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsCommand : UxControl
    {
        public override XElement GetXElement() => null;

        public bool? Enabled { get; set; }
    }
}
