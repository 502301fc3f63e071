/*
 * Produces an empty secondColumn element in namespace ns, with no attributes or children.
 */
using System.Xml.Linq;

namespace draterex.mso.ui.file
{
    public class BsColumnSecond : UxElement
    {
        public override XElement GetXElement()
        {
            return new XElement(ns + "secondColumn"
               );
        }
    }
}
