/*
 * Lookup helpers over a slide's Shapes collection that find one shape by name, by type and
 * position, by contained text, or by tag. Each returns null when nothing matches.
 */
using System;
using System.Linq;
using Core = Microsoft.Office.Core;
using ppt = Microsoft.Office.Interop.PowerPoint;


namespace draterex.mso.pp.extensions
{
    public static class ShapesExtensions
    {

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if two shapes share the name.
        /// </summary>
        public static ppt.Shape GetShapeByName(this ppt.Shapes shapes, string name)
        {
            return shapes.Cast<ppt.Shape>().SingleOrDefault(s => s.Name == name);
        }


        /// <summary>
        /// Both offsets must be strictly under tolerance. With the default of 10, a shape at Left
        /// 109 matches left 100, but one at Left 110 does not.
        /// </summary>
        public static ppt.Shape GetShapeByTypeAndLocation(this ppt.Shapes shapes, Core.MsoShapeType type, float left, float top, int tolerance = 10)
        {
            return shapes.Cast<ppt.Shape>().Where(s => s.Type == type)
                .Where(s => Math.Abs(s.Left - left) < tolerance && Math.Abs(s.Top - top) < tolerance)
                .FirstOrDefault();
        }

        /// <summary>
        /// Case-insensitive substring match on shapes that have text; an empty search text matches
        /// the first such shape, since IndexOf then returns 0.
        /// </summary>
        public static ppt.Shape GetShapeByText(this ppt.Shapes shapes, string text)
        {
            return shapes.Cast<ppt.Shape>().Where(s => s.HasTextFrame == Core.MsoTriState.msoTrue)
                .Where(s => s.TextFrame.HasText == Core.MsoTriState.msoTrue)
                .Where(s => s.TextFrame.TextRange.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the first shape whose tag value is non-empty. An exception on any shape ends the
        /// scan, and the result is null unless a match was already found.
        /// </summary>
        public static ppt.Shape GetShapeByTag(this ppt.Shapes shapes, string tagName)
        {
            ppt.Shape shape = null;

            try
            {
                foreach (ppt.Shape shp in shapes)
                {
                    if (shp.Tags[tagName].Length > 0)
                    {
                        shape = shp;
                        break;
                    }
                }
            }
            catch (Exception) { } //nothing wrong here go ahead

            return shape;
        }

    }
}
