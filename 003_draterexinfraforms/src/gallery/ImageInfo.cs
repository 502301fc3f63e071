/*
 * Holds one image's path, sort position, title, category and a thumbnail slot, and can paint a
 * scaled copy of the file onto a Paint event's surface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace draterex.infra.forms.gallery {

    // Data model for each image
    public class ImageInfo {
        public string FilePath { get; set; }
        public int SortIndex { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public Image Thumbnail { get; set; }  // Cached thumbnail

        // Constructor to initialize with file path
        public ImageInfo(string filePath, string category) {
            FilePath = filePath;
            // For example, "photos/cat.png" gives the title "cat".
            Title = Path.GetFileNameWithoutExtension(filePath);  // Default title based on file name
            Category = category;
        }
        public bool ThumbnailCallback() {
            return true;
        }
        public void GetThumbnail(PaintEventArgs e) {
            Image.GetThumbnailImageAbort myCallback = ThumbnailCallback;
            // Each call reloads the file from disk and disposes both bitmaps, so the Thumbnail
            // property is neither read nor filled here.
            using (Image myBitmap = new Bitmap(FilePath))
            using (Image thumb = myBitmap.GetThumbnailImage(100, 72, myCallback, IntPtr.Zero)) {
                // The image is always drawn at 100x72 from offset (10,10), so differing aspect
                // ratios are stretched.
                e.Graphics.DrawImage(thumb, 10, 10, thumb.Width, thumb.Height);
            }
        }
    }


}
