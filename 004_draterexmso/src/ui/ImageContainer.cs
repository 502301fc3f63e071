/*
 * Pairs an image name with a bitmap. The bitmap is either passed in, or loaded by name from the
 * resources of the assembly that calls the one-argument constructor.
 */
using System.Drawing;
using System.Reflection;
using draterex.utils.dynamic;

namespace draterex.mso.ui {
    public class ImageContainer {
        public ImageContainer(string name) {
            this.ImageName = name;
            this.Image = Assembly.GetCallingAssembly().GetAsmImageResource(name);
        }

        public ImageContainer(string name, System.Drawing.Bitmap image) {
            this.ImageName = name;
            this.Image = image;
        }

        public string ImageName { get; set; }
        public Bitmap Image { get; set; }
    }
}
