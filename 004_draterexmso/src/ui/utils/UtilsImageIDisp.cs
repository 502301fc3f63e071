/*
 * Converts between System.Drawing images and the OLE IPictureDisp type that Office COM interfaces
 * use for pictures. ToIPictureDisp passes a GDI bitmap handle to OleCreatePictureIndirect through
 * the PictDescBitmap descriptor. PictureDispToImage goes the other way, building an Image from the
 * picture's bitmap and palette handles.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;

namespace draterex.mso.ui.utils
{
  public static class UtilsImageIDisp
  {
    /// <summary>
    /// Bitmap picture type, shared by the descriptor and the type check in PictureDispToImage.
    /// </summary>
    private const short _PictureTypeBitmap = 1;

    /// <summary>
    /// Converts Image to IPictureDisp
    /// </summary>
    /// <param name="image">The image</param>
    /// <returns>Converted picture disp</returns>
    public static stdole.IPictureDisp ToIPictureDisp(this Image image)
    {
      // Any image that is not a Bitmap, such as a Metafile, yields null.
      if (image == null || !(image is Bitmap))
      {
        return null;
      }

      // Create new instance of PictDescBitmap structure and 
      // passed it to the OleCreatePictureIndirect function.
      PictDescBitmap pictDescBitmap = new PictDescBitmap((Bitmap)image);
      var guid = typeof(stdole.IPictureDisp).GUID;
      object imageIDisp = null;
      // fOwn is true, so the created picture takes ownership of the HBITMAP from GetHbitmap and
      // frees it when released.
      OleCreatePictureIndirect(pictDescBitmap, ref guid, true, out imageIDisp);
      return (stdole.IPictureDisp)imageIDisp;
    }

    /// <summary>
    /// Goes through Icon.ToBitmap, so the result is a bitmap picture like the Image overload
    /// produces; the picture holds its own bitmap handle, so the temporary bitmap is disposed.
    /// </summary>
    public static stdole.IPictureDisp ToIPictureDisp(this Icon icon)
    {
      using (var bitmap = icon.ToBitmap()) return ToIPictureDisp(bitmap);
    }

    /// <summary>
    /// Returns null for a null picture or any non-bitmap type.
    /// </summary>
    public static Image PictureDispToImage(this stdole.IPictureDisp pictureDisp)
    {
      Image image = null;
      if (pictureDisp != null && pictureDisp.Type == _PictureTypeBitmap)
      // Picture type can only be bitmap so check for bitmaps
      {
        IntPtr hPal = new IntPtr(pictureDisp.hPal);
        IntPtr handle = new IntPtr(pictureDisp.Handle);
        image = Image.FromHbitmap(handle, hPal);
      }
      return image;
    }


    [DllImport("oleaut32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
    private static extern int OleCreatePictureIndirect(
     [In] PictDescBitmap pictdesc, ref Guid iid, bool fOwn,
     [MarshalAs(UnmanagedType.Interface)]out object ppVoid);

    /// <summary>
    /// Sequential layout gives size, type, bitmap handle and palette handle in declared order; as a
    /// class it is marshalled by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class PictDescBitmap
    {
      internal int cbSizeOfStruct = Marshal.SizeOf(typeof(PictDescBitmap));
      internal int pictureType = _PictureTypeBitmap;
      internal IntPtr hBitmap = IntPtr.Zero;
      internal IntPtr hPalette = IntPtr.Zero;
      internal int unused = 0;

      internal PictDescBitmap(Bitmap bitmap)
      {
        hBitmap = bitmap.GetHbitmap();
      }
    }
  }
}
