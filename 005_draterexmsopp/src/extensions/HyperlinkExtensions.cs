/*
 * Colors hyperlink text in PowerPoint shapes so that it either matches the surrounding text or
 * takes the theme hyperlink color. FormatHyperlink climbs from the Hyperlink through its
 * ActionSetting to the TextRange and its Shape, then switches to TextRange2. In text mode, a
 * neighbouring character's color is copied onto the link text and the shape fill color is used for
 * the underline. Otherwise the theme hyperlink color is applied to both. FormatHyperlinkAsText
 * does the same for a newly inserted range and accepts an optional explicit underline color. The
 * underline helpers save size, bold and italic and write them back after setting the underline
 * color.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Linq;
using System;
using draterex.mso.host.models;
using draterex.utils.images.Colors;
using draterex.utils.text;

namespace draterex.mso.pp.extensions
{
    public static class HyperlinkExtensions
    {
        
        public static bool IsSlideHypelink(this Hyperlink hyperlink)
        {
            // A link counts as a slide link only when it has no address value and its SubAddress
            // is non-null.
            return !hyperlink.Address.HasValue() && hyperlink.SubAddress != null;
        }

        public static TextRange GetTextRange(this Hyperlink hyperlink)
        {
            // Hyperlink.Parent is cast to ActionSetting and that setting's parent is returned as a
            // TextRange; the cast fails at runtime when the link belongs to something other than
            // text.
            dynamic parent = ((ActionSetting) hyperlink.Parent).Parent;
            return (TextRange) parent;
        }

        /// <summary>
        /// Formats hyperlink in presentation by mean of coloring text OR coloring underline as text
        /// </summary>
        /// <param name="asText">true - format as text; false - format by coloring underline or as default-formatted hyperlink</param>
        public static void FormatHyperlink(this Hyperlink hyperlink, bool asText)
        {
            // Links attached to whole shapes or other objects are skipped without any change.
            if (hyperlink.Parent.Parent is TextRange)
            {
                TextRange textRange = hyperlink.Parent.Parent as TextRange;
                Shape shape = textRange.Parent as Shape;
                // Text whose parent is not a Shape is also left untouched.
                if (shape != null)
                {
                    TextRange2 range = textRange.ToTextRange2();

                    if (asText)
                    {
                        // The sample is taken before any recoloring. For a link at position 1 the
                        // sample character lies inside the link itself, and sampling later would
                        // read back the color just applied.
                        var textSampleColor = range.GetTextSampleRange(shape);
                        // The underline takes the shape's fill color, not the text color.
                        range.ApplyUnderlineColorToHyperlink(shape);
                        range.ApplyTextColorToHyperlink(shape, textSampleColor);
                    }
                    else
                    {
                        range.ApplyTextStyleAsHyperlink();
                    }
                }
            }
        }

        /// <summary>
        /// Formats hyperlink in presentation by mean of coloring text AND coloring underline as text
        /// </summary>
        /// <param name="textRange">text range that had been newly inserter</param>
        /// <param name="shape">shape that contanins TextFrame with the textRange</param>
        /// <param name="underlineColor">optional color for underline color (used to express color combinations declared in RGB else)</param>
        public static void FormatHyperlinkAsText(this TextRange2 textRange, Shape shape,
            ColorRgb underlineColor = null)
        {
            // The sample is taken up front for the same reason as in FormatHyperlink: the
            // neighbouring character may belong to this range.
            var textSampleColor = textRange.GetTextSampleRange(shape);
            if(underlineColor != null)
            {
                // An explicit color replaces the shape fill as the underline color; its OleValue
                // is written as RGB.
                textRange.ApplyUnderlineColorToRange(underlineColor.OleValue);
            }
            else
            {
                textRange.ApplyUnderlineColorToHyperlink(shape);
            }
            
            textRange.ApplyTextColorToHyperlink(shape, textSampleColor);
        }

        #region Private methods

        /// <summary>
        /// Applies theme's hyperlink color as underline color for text in range
        /// </summary>
        private static void ApplyTextStyleAsHyperlink(this TextRange2 range)
        {
            // Tint is reset to 0 so the underline shows the plain theme hyperlink color.
            range.ApplyUnderlineColorToRange(MsoThemeColorIndex.msoThemeColorHyperlink, 0f);
            range.Font.Fill.ForeColor.ObjectThemeColor = MsoThemeColorIndex.msoThemeColorHyperlink;
        }

        private static void ApplyUnderlineColorToHyperlink(this TextRange2 range, Shape linkShape)
        {
            // Scheme fills pass their theme index and tint; every other fill type passes the raw
            // RGB value.
            if (linkShape.Fill.ForeColor.Type == MsoColorType.msoColorTypeScheme)
            {
                ApplyUnderlineColorToRange(range, linkShape.Fill.ForeColor.ObjectThemeColor,
                    linkShape.Fill.ForeColor.TintAndShade);
            }
            else
            {
                ApplyUnderlineColorToRange(range, linkShape.Fill.ForeColor.RGB);
            }
        }

        private static void ApplyTextColorToHyperlink(this TextRange2 range, Shape linkShape,
            FormatColor textSampleColor)
        {
            // A null sample makes this method take a fresh sample from the shape.
            FormatColor textSampleRange = textSampleColor ?? GetTextSampleRange(range, linkShape);

            if (textSampleRange.Type == MsoColorType.msoColorTypeScheme)
            {
                range.Font.Fill.ForeColor.ObjectThemeColor = textSampleRange.ObjectThemeColor;
                range.Font.Fill.ForeColor.TintAndShade = textSampleRange.TintAndShade;
                // Brightness is copied only when it is strictly between 0 and 1; values of 0, 1 or
                // outside that range leave the target's brightness unchanged.
                if (textSampleRange.Brightness > 0 && textSampleRange.Brightness < 1)
                {
                    range.Font.Fill.ForeColor.Brightness = textSampleRange.Brightness;
                }
            }
            else
            {
                range.Font.Fill.ForeColor.RGB = textSampleRange.RGB;
            }
        }

        private static FormatColor GetTextSampleRange(this TextRange2 range, Shape linkShape)
        {
            int shapeTextLength = linkShape.TextFrame2.TextRange.Length;
            int textRangeStart = range.Start;

            // Chooses the character just before the range start, or just after it when the range
            // starts at 1. For example, with length 10 and start 5, the candidates are 1 to 10
            // without 5, and the first at distance 1 is 4. With start 1 the choice is 2. Text of
            // length 0 or 1 uses index 1.
            int sampleFontPPointIndex = 1;
            if (shapeTextLength > 1)
            {
                sampleFontPPointIndex = Enumerable.Range(1, shapeTextLength)
                    .Where(x => x != textRangeStart)
                    .First(x => Math.Abs(x - textRangeStart) == 1);
            }

            var fontSample = linkShape.TextFrame2.TextRange.Characters[sampleFontPPointIndex].Font;

            var color = fontSample.Fill.ForeColor;

            return new FormatColor(color);
        }

        private static void ApplyUnderlineColorToRange(this TextRange2 range,
            MsoThemeColorIndex targetColorUnderline, float tintAndShade)
        {
            // Size, bold and italic are captured and reassigned after the underline color is set,
            // so they keep their prior values across the change.
            var size = range.Font.Size;
            var bold = range.Font.Bold;
            var italic = range.Font.Italic;

            range.Font.UnderlineColor.ObjectThemeColor = targetColorUnderline;
            range.Font.UnderlineColor.TintAndShade = tintAndShade;

            range.Font.Size = size;
            range.Font.Bold = bold;
            range.Font.Italic = italic;
        }

        private static void ApplyUnderlineColorToRange(this TextRange2 range,
            int rgb)
        {
            var size = range.Font.Size;
            var bold = range.Font.Bold;
            var italic = range.Font.Italic;

            range.Font.UnderlineColor.RGB = rgb;

            range.Font.Size = size;
            range.Font.Bold = bold;
            range.Font.Italic = italic;
        }
        #endregion
    }

}
