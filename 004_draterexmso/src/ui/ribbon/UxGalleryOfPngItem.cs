using draterex.infra.services;
using draterex.utils.objects;
using System;
using System.Drawing;
using System.IO;

namespace draterex.mso.ui.ribbon
{
	public class UxGalleryOfPngItem : UxControlItem
	{
		public string FilePath { get; private set; }
		public string[] Parameters { get; private set; }

		/// <summary>
		/// File name "x-Label-p1-p2" yields Label "Label" and Parameters {"p1","p2"}; a name
		/// without "-" throws.
		/// </summary>
		public UxGalleryOfPngItem(FileInfo fi)
		{
			FilePath = fi.FullName;
			// The bitmap read from the stream is copied while the stream is open, so the copy does
			// not need the stream later.
			using (var ms = fi.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
			using (var bmp = new Bitmap(ms))
			{
				this.ImageData = new Bitmap(bmp);
			}
			var fileName = Path.GetFileNameWithoutExtension(FilePath);
			// The first segment is not used; a label cannot itself contain "-".
			var cmd = fileName.Split('-');
			if (cmd.Length < 2) throw new Exception("invalid item format parameters count (<2)\r\n" + fileName);
			this.Label = cmd[1];
			this.Screentip = cmd[1];
			Parameters = cmd.SubArray(2);
		}
	}

}
