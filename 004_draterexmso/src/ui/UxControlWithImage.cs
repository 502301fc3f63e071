using System.Drawing;
using System.Xml.Linq;
using draterex.mso.ui.constants;
using draterex.mso.ui.utils;

namespace draterex.mso.ui {
    public abstract class UxControlWithImage : UxControl {
        public string ImageMso { get; set; }
        public Image ImageData { get; set; }

        /// <summary>
        /// A non-null ImageData wins over ImageMso when getImage is supported, and the ribbon then
        /// fetches the picture through the GetImage callback. It returns null when neither is set,
        /// which LINQ to XML drops from the element.
        /// </summary>
        protected XAttribute GetAttrImage(bool getImageSupported = true) {
            XAttribute image_nvp = null;
            // The non-short-circuit & is harmless here because both operands are plain bools.
            if (ImageData != null & getImageSupported) {
                image_nvp = new XAttribute("getImage", EnumCallbacks.GetImage);
            } else if (!string.IsNullOrEmpty(ImageMso)) {
                image_nvp = new XAttribute("imageMso", ImageMso);
            }
            return image_nvp;
        }

        /// <summary>
        /// Returns null when there is no ImageData, even if ImageMso is set.
        /// </summary>
        internal override stdole.IPictureDisp GetImageInternal() {
            if (ImageData != null)
                return UtilsImageIDisp.ToIPictureDisp(ImageData);
            else return null;
        }
    }
}
