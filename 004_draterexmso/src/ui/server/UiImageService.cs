/*
 * Finds an image by name among the MEF-imported image containers and returns null when none
 * matches. SingleOrDefault throws if two containers share a name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using draterex.infra.services.logging;

namespace draterex.mso.ui.server
{
    [Export]
    class UiImageService
    {
        [ImportMany]
        public IEnumerable<ImageContainer> images;

        internal Bitmap LoadImage(string imageName)
        {
            Log.Debug("LoadImage: Loading image " + imageName);
            var image = images.SingleOrDefault(i => i.ImageName == imageName);
            return image?.Image;
        }
    }
}
