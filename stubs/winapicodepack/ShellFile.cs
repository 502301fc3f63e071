// Stand-in for Microsoft.WindowsAPICodePack.Shell (Windows API Code Pack): only ShellFile and its
// Thumbnail.ExtraLargeBitmap, which draterex.utils UtilsFs calls. The Windows shell is not there,
// so the thumbnail is made from the file itself when it is an image, and is null otherwise.
using System.Drawing;

namespace Microsoft.WindowsAPICodePack.Shell {
    public class ShellFile {
        public string Path { get; }

        private ShellFile(string path) {
            Path = path;
        }

        public static ShellFile FromFilePath(string path) {
            return new ShellFile(path);
        }

        public ShellThumbnail Thumbnail => new ShellThumbnail(Path);
    }

    public class ShellThumbnail {
        private const int ExtraLargeSize = 256;
        private readonly string _path;

        internal ShellThumbnail(string path) {
            _path = path;
        }

        public Bitmap ExtraLargeBitmap {
            get {
                try {
                    using (var image = Image.FromFile(_path)) {
                        var scale = System.Math.Min(1.0, (double)ExtraLargeSize / System.Math.Max(image.Width, image.Height));
                        return new Bitmap(image, (int)(image.Width * scale), (int)(image.Height * scale));
                    }
                } catch (System.Exception) {
                    return null;
                }
            }
        }
    }
}
