/*
 * Extension methods over PowerPoint interop shapes that answer questions about a shape (type,
 * table, tags, text) and move or resize shapes relative to one another. Several readers wrap COM
 * property access in try/catch and return false or null on any exception. Placeholder lookups work
 * in stages: a slide placeholder is matched to a layout placeholder by geometry, and the master's
 * text placeholder is the fallback. Table-aware helpers reach cell text through TableExtensions'
 * selected-cell scan. GiveSpaceTo and PositionUnder change Top, Left, Width and Height directly,
 * so the order of those assignments decides the final layout.
 */
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.mso.host.extensions;
using draterex.utils.objects;
using draterex.utils.text;
using System;
using System.Diagnostics;
using System.Linq;
using Core = Microsoft.Office.Core;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class ShapeExtensions
    {
        /// <summary>
        /// Returns true for a real table shape, and also for a placeholder whose Table property can
        /// be read and is not null.
        /// </summary>
        public static bool HasTable(this ppt.Shape shape)
        {
            bool result = false;
            if (shape?.Type == Core.MsoShapeType.msoTable)
            {
                result = true;
            }
            else if (shape?.Type == Core.MsoShapeType.msoPlaceholder)
            {
                // Any exception while reading Table on a placeholder leaves the result false.
                try
                {
                    result = shape?.Table != null;
                }
                catch (Exception) { } //nothing wrong here go ahead
            }
            return result;
        }

        /// <summary>
        /// The shape only supplies the Application; the slide returned is the active slide of the
        /// active presentation.
        /// </summary>
        public static ppt.Slide GetSlide(this ppt.Shape shape) =>
            shape.GetApplication().GetPresentationActive(false).GetSlideActive(false);

        /// <summary>
        /// Returns null instead of throwing when reading Type fails, so callers can compare the
        /// result without a try/catch.
        /// </summary>
        public static Core.MsoShapeType? GetTypeSafely(this ppt.Shape shape)
        {
            Core.MsoShapeType? type = null;

            try
            {
                type = shape.Type;
            }
            catch (Exception) { } //nothing wrong here go ahead

            return type;
        }

        public static bool IsPlaceholder(this ppt.Shape shape) =>
            shape.GetTypeSafely() == Core.MsoShapeType.msoPlaceholder;

        /// <summary>
        /// Throws on a null shape. For a placeholder, it tries to match a layout placeholder by
        /// geometry, and falls back to the master's text placeholder when there is no match or the
        /// shape is not a placeholder.
        /// </summary>
        public static ppt.Shape GetPlaceholder(this ppt.Shape shapeActive)
        {
            if (shapeActive == null) { throw new AppExceptionWarning("No active shape to quiry placeholder for"); }

            ppt.Shape placeholder = null;
            if (shapeActive.GetTypeSafely() == Core.MsoShapeType.msoPlaceholder)
            {
                // This runs only after the type check, so the type check in GetLayoutPlaceholder
                // cannot fail from here.
                placeholder = shapeActive.GetLayoutPlaceholder();
            }

            if (placeholder == null)
            {
                var sldActive = shapeActive.GetSlide();
                placeholder = sldActive.Master.GetMasterTextPlaceholder();
            }

            return placeholder;
        }

        /// <summary>
        /// The TextRange.Paragraphs[-1, -1] range is enumerated as paragraphs; the first paragraph whose
        /// indent level equals the given level is returned, or null if none does.
        /// </summary>
        public static Core.TextRange2 GetPlaceholderLevel(this ppt.Shape placeholder, int level)
        {
            var ranges = placeholder.TextFrame2.TextRange.Paragraphs[-1, -1].Cast<Core.TextRange2>();
            return ranges.FirstOrDefault(p => p.ParagraphFormat.IndentLevel == level);
        }

        /// <summary>
        /// Throws for anything that is not a placeholder, then returns the first placeholder on the
        /// active slide's custom layout whose top, left, width and height each differ from the
        /// shape's by less than 15 points. For example, a layout Top of 112 against a shape Top of
        /// 100 matches, but 115 does not.
        /// </summary>
        public static ppt.Shape GetLayoutPlaceholder(this ppt.Shape shape)
        {
            if (shape.Type != Core.MsoShapeType.msoPlaceholder)
            {
                throw new AppExceptionWarning("Please select a placeholder and try again");
            }

            var sldActive = shape.GetApplication().GetPresentationActive(false).GetSlideActive(false);

            var layout_phs = sldActive.CustomLayout.Shapes.Placeholders.Cast<ppt.Shape>().Where(sh =>
                  Math.Abs(sh.Top - shape.Top) < 15 &&
                  Math.Abs(sh.Left - shape.Left) < 15 &&
                  Math.Abs(sh.Width - shape.Width) < 15 &&
                  Math.Abs(sh.Height - shape.Height) < 15
            );

            return layout_phs.FirstOrDefault();
        }

        public static ppt.Application GetApplication(this ppt.Shape shape) => shape.Application;
        public static ppt.Application GetApplication(this ppt.ShapeRange shape) => shape.Application;

        /// <summary>
        /// For a table, returns the text frame of the first selected cell in row-major order, or
        /// null when no cell is selected; otherwise returns the shape's own frame.
        /// </summary>
        public static ppt.TextFrame2 GetTextFrame2First(this ppt.Shape shp)
        {
            if (shp.HasTable == Core.MsoTriState.msoTrue)
            {
                return shp.Table.GetTableSelectedCellShapes().Select(s => s.TextFrame2).FirstOrDefault();
            }
            else
            {
                return shp.TextFrame2;
            }
        }
        public static ppt.TextFrame2 GetTextFrame2(this ppt.Shape shape, ppt.Selection sel)
        {
            ppt.TextFrame2 tf = null;


            if (shape.HasTable == Core.MsoTriState.msoTrue)
            {
                tf = shape.GetTextFrame2First();
            }
            else
            {
                // a cell is not a shape and when it surfaces here TextFrame2 is an object not a textframe2
                tf = (ppt.TextFrame2)sel.TextRange2.Parent;
            }

            return tf;
        }

        /// <summary>
        /// Scans every cell and overwrites tf on each selected one, so the last selected cell wins.
        /// If cells (1,2) and (2,1) are both selected, the frame of (2,1) is returned.
        /// </summary>
        [Obsolete]
        public static ppt.TextFrame2 GetTextFrame2(this ppt.Shape shp)
        {
            ppt.TextFrame2 tf = null;

            if (shp.HasTable == Core.MsoTriState.msoTrue)
            {
                int cols; int rows;
                ppt.Table tbl = null;
                tbl = shp.Table;
                for (rows = 1; rows <= tbl.Rows.Count; rows++)
                {
                    for (cols = 1; cols <= tbl.Columns.Count; cols++)
                    {
                        if (tbl.Cell(rows, cols).Selected)
                        {
                            tf = tbl.Cell(rows, cols).Shape.TextFrame2;

                        }
                    }
                }
            }
            else
            {
                tf = shp.TextFrame2;
            }

            return tf;
        }



        /// <summary>
        /// True only when the named tag exists with a non-empty value; a null shape, no tags, or
        /// any exception during the read gives false.
        /// </summary>
        public static bool HasTag(this ppt.Shape shape, string tagName)
        {
            bool hasTag = false;

            try
            {
                if (shape != null)
                {
                    if (shape.Tags != null && shape.Tags.Count > 0 && shape.Tags[tagName].Length > 0)
                    {
                        hasTag = true;
                    }
                }
            }
            catch (Exception) { } //nothing wrong here go ahead

            return hasTag;
        }


        /// <summary>
        /// Returns null, not an empty string, when the shape has no text frame or its frame holds
        /// no text.
        /// </summary>
        public static string GetText(this ppt.Shape shape)
        {
            if (shape.HasTextFrame == Core.MsoTriState.msoTrue)
            {
                if (shape.TextFrame2.HasText == Core.MsoTriState.msoTrue)
                {
                    return shape.TextFrame2.TextRange.Text;
                }
            }
            return null;
        }

        public static void SetText(this ppt.Shape shape, string val, bool @throw = true)
        {
            if (shape.HasTextFrame == Core.MsoTriState.msoTrue)
            {
                //insure we have text value
                shape.TextFrame2.TextRange.Text = val.HasValue() ? val.Trim() : "";
            }
            else
            {
                if (@throw)
                {
                    throw new AppExceptionWarning("Unable to set text for a shape. No textframe found");
                }
            }
        }


        /// <summary>
        /// ToDictionary uppercases tag names, so the lookup also uppercases tagName and matching is
        /// case-insensitive; a missing tag gives null.
        /// </summary>
        public static string GetTagValue(this ppt.Shape shape, string tagName)
        {
            string ret = null;

            var tagsDictionary = shape.Tags.ToDictionary();
            if (tagsDictionary.ContainsKey(tagName.ToUpper()))
            {
                ret = tagsDictionary[tagName.ToUpper()];
            }

            return ret;
        }


        /// <summary>
        /// Acts only on an empty text placeholder that holds no table. It moves the target to the
        /// placeholder's top-left and width, then either shrinks the placeholder to sit below the
        /// target or deletes it.
        /// </summary>
        public static void GiveSpaceTo(this ppt.Shape shpPlaceholder,
            ppt.Shape shpTarget,
            float gap = 11.25f, float minTextBoxHeight = 25)
        {
            if (shpPlaceholder.Type == Core.MsoShapeType.msoPlaceholder)
            {
                Log.Debug($"shpPlaceholder is Office.MsoShapeType.msoPlaceholder");

                Log.Debug($"shpPlaceholder name: {shpPlaceholder.Name}" + $" shpTarget name: {shpTarget.Name}");

                if (shpPlaceholder.HasTable == Core.MsoTriState.msoFalse && shpPlaceholder.HasTextFrame == Core.MsoTriState.msoTrue)
                {
                    Log.Debug($"shpPlaceholder HasTextFrame and not HasTable");

                    if (shpPlaceholder.TextFrame.HasText == Core.MsoTriState.msoFalse)
                    {
                        Log.Debug($"shpPlaceholder HasText == Office.MsoTriState.msoFalse");

                        shpTarget.Width = shpPlaceholder.Width;
                        shpTarget.Top = shpPlaceholder.Top;
                        shpTarget.Left = shpPlaceholder.Left;

                        // Height left for the placeholder after the target and gap. For example,
                        // 300 − 100 − 11.25 = 188.75, which is at least 25, so the placeholder
                        // keeps 188.75 points and its top moves to target.Top + 100 + 11.25.
                        var e_height = shpPlaceholder.Height - shpTarget.Height - gap;

                        if (e_height >= minTextBoxHeight)
                        {
                            shpPlaceholder.Height = e_height;
                            shpPlaceholder.Top = shpTarget.Top + shpTarget.Height + gap;
                        }
                        else
                        {
                            //just remove the placeholder
                            shpPlaceholder.Delete();

                            // After deletion, the first other empty text shape with exactly the
                            // target's Left is pushed below the target.
                            ppt.Slide sl = shpTarget.Parent;
                            var oldAboveShp = sl.Shapes.Cast<ppt.Shape>().Where(s =>
                              s.Name != shpTarget.Name &&
                              s.Left == shpTarget.Left &&
                              s.HasTextFrame == Core.MsoTriState.msoTrue &&
                              !s.TextFrame.HasText.ToBool()).FirstOrDefault();

                            if (oldAboveShp != null)
                            {
                                var oldTop = oldAboveShp.Top; //save position
                                //expand
                                oldAboveShp.Top = shpTarget.Top + shpTarget.Height + gap;
                                // Height shrinks by the distance the shape moved down, keeping its
                                // bottom edge in place. For example, moving from Top 150 to 260
                                // cuts the height by 110.
                                oldAboveShp.Height = oldAboveShp.Height - (oldAboveShp.Top - oldTop);
                            }


                        }
                        // Leaves the target selected in both the resize and the delete branch.
                        shpTarget.Select();
                    }
                }
            }
        }

        /// <summary>
        /// Places shpMoved 1 point below shpTarget's bottom edge with the same left and width; the
        /// height is unchanged.
        /// </summary>
        public static void PositionUnder(this ppt.Shape shpMoved,
            ppt.Shape shpTarget)
        {
            shpMoved.Width = shpTarget.Width;
            shpMoved.Top = shpTarget.Top + shpTarget.Height + 1;
            shpMoved.Left = shpTarget.Left;
        }

    }
}
