/*
 * Produces a bare contextMenus element in namespace ns, carrying no attributes or children.
 */
using System.Xml.Linq;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsContextMenus : UxElement
    {
        public override XElement GetXElement()
        {
            return new XElement(ns + "contextMenus");  
        }
    }
}
