using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class TextFrameExtensions
    {
        /// <summary>
        /// doing this since we do not get styles on tables from import - manually clone styles
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        public static void Apply(this ppt.TextFrame2 target, ppt.TextFrame2 source)
        {
            target.MarginBottom = source.MarginBottom;
            target.MarginTop = source.MarginTop;
            target.MarginRight = source.MarginRight;
            target.MarginLeft = source.MarginLeft;
        }
    }
}
