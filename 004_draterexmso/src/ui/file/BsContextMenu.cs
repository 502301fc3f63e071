/*
 * Produces a contextMenu element in namespace ns that names the built-in menu by its idMso.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsContextMenu : UxElement
    {
        public override XElement GetXElement()
        {
            return new XElement(ns + "contextMenu", GetAttr("idMso", IdMso));
        }

        public string IdMso { get; set; }
    }
}
