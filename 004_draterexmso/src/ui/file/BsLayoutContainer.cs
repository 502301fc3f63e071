/*
 * Groups child elements into a layoutContainer element with alignment, expansion and child-layout
 * attributes, then nests each child's generated element inside it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using draterex.mso.ui.extensions;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.constants;

namespace draterex.mso.ui.file
{
    public class BsLayoutContainer : UxElement
    {
        public BsLayoutContainer()
        {
        }

        /// <summary>
        /// Lets a container be declared inline with its children, appended in the given order to
        /// the list created at construction.
        /// </summary>
        public BsLayoutContainer(params UxElement[] children)
        {
            Children.AddRange(children);
        }

        public EnumAlign? Align { get; set; }
        public EnumLayoutExpand? Expand { get; set; }
        public EnumLayoutChildren? LayoutChildren { get; set; }

        public List<UxElement> Children { get; set; } = new List<UxElement>();

        public override XElement GetXElement()
        {
            // The nullable enums are turned into text with ToString before GetAttr receives them.
            var c = new XElement(ns + "layoutContainer",
               GetAttr("align", Align.ToString()),
               GetAttr("expand", Expand.ToString()),
               GetAttr("layoutChildren", LayoutChildren.ToString()),
               GetId()
           );
            // Each child builds its own element through GetXElement, so nested containers recurse;
            // an empty list adds no content.
            if (Children.Any())
                c.Content(Children.Select(child => child.GetXElement()));
            return c;
        }



    }
}
