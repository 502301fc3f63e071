/*
 * Builds an imageControl element from a visible flag, the image attributes supplied by
 * GetAttrImage, a getVisible callback and the id.
 */
using System.Xml.Linq;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.ui.file
{
    public class BsImageControl : UxControlWithImage
    {
        public BsImageControl()
        {
        }

        /// <summary>
        /// Sets ImageMso, inherited from UxControlWithImage, so the control names a built-in Office
        /// image.
        /// </summary>
        public BsImageControl(string imageMso)
        {
            ImageMso = imageMso;
        }

        public bool? Visible { get; set; }

        public bool? Enabled { get; set; }

        public string AltText { get; set; }

        public string Tag { get; set; }

        public System.Func<bool> GetVisible { get; set; }
        /// <summary>
        /// Forwards the visibility query to GetVisible, which has to be assigned before this runs.
        /// </summary>
        internal override bool GetVisibleInternal() => GetVisible();

        public override XElement GetXElement()
        {
            return new XElement(ns + "imageControl",
                GetAttr("visible", Visible), 
                GetAttrImage(true)
                , GetCallback(EnumCallbacks.GetVisible, GetVisible),
    GetId()
            );
        }


    }
}
