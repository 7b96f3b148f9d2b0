// Stand-in for the Windows shell's file thumbnails (Microsoft.WindowsAPICodePack.Shell): a picture file gives
// its own image, any other file a blank placeholder.
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile
    {
        readonly string path;
        ShellFile(string path) { this.path = path; }

        public static ShellFile FromFilePath(string path) => new ShellFile(path);

        public ShellThumbnail Thumbnail => new ShellThumbnail(path);
    }

    public class ShellThumbnail
    {
        static readonly string[] Pictures = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
        readonly string path;
        internal ShellThumbnail(string path) { this.path = path; }

        public Bitmap Bitmap
        {
            get
            {
                if (!Pictures.Contains(Path.GetExtension(path).ToLowerInvariant())) return new Bitmap(32, 32);
                using (Image img = Image.FromFile(path)) return new Bitmap(img);
            }
        }
    }
}
