/*
 * Produces a bare contextMenu element in namespace ns; IdMso is held on the object alongside it.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsContextMenu : UxElement
    {
        public override XElement GetXElement()
        {
            return new XElement(ns + "contextMenu"); 
        }

        public string IdMso { get; set; }
    }
}
