/*
 * Helpers for PowerPoint text ranges. Apply copies font, indent and bullet formatting from one
 * TextRange2 to another. Two converters move between the older TextRange and TextRange2 object
 * models by selecting the range and reading it back from the active window's selection, which
 * leaves the user's selection changed. The two lookup helpers find the paragraph that holds a
 * character position and the first paragraph at a given indent level.
 */
using draterex.infra.exceptions;
using Microsoft.Office.Core;
using app = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.PowerPoint;
using System.Collections.Generic;
using System.Linq;
using draterex.mso.pp.services;
using draterex.mso.pp.extensions;

namespace draterex.mso.pp.extensions
{
    public static class TextRangeExtensions
    {
         /// <summary>
         /// Copies only the listed properties: font name, size, bold, fill colour, left and
         /// first-line indents, and bullet visibility. Other formatting on target is left alone.
         /// </summary>
         public static void Apply(this TextRange2 target, TextRange2 source)
            {
                // font
                target.Font.Name = source.Font.Name;
                target.Font.Size = source.Font.Size;
                target.Font.Bold = source.Font.Bold;
                target.Font.Fill.ForeColor = source.Font.Fill.ForeColor;

                // indents
                target.ParagraphFormat.LeftIndent = source.ParagraphFormat.LeftIndent;
                target.ParagraphFormat.FirstLineIndent = source.ParagraphFormat.FirstLineIndent;
                // Visibility is copied first, so the check below effectively tests whether the
                // source has a visible bullet.
                target.ParagraphFormat.Bullet.Visible = source.ParagraphFormat.Bullet.Visible;


                // Set bullet
                if (target.ParagraphFormat.Bullet.Visible == MsoTriState.msoTrue)
                {
                    // Bullet font, character, size and colour are copied only when the bullet is
                    // visible. With no bullet, the target keeps its own bullet details.
                    target.ParagraphFormat.Bullet.Font.Name = source.ParagraphFormat.Bullet.Font.Name;
                    target.ParagraphFormat.Bullet.Character = source.ParagraphFormat.Bullet.Character;
                    target.ParagraphFormat.Bullet.RelativeSize = source.ParagraphFormat.Bullet.RelativeSize;
                    target.ParagraphFormat.Bullet.Font.Fill.ForeColor.RGB =
                        source.ParagraphFormat.Bullet.Font.Fill.ForeColor.RGB;
                }
            }
            
         /// <summary>
         /// Needs the range's window to be the active one, since the result is read back from the
         /// ActiveWindow selection after Select moves the selection there.
         /// </summary>
         public static TextRange2 ToTextRange2(this app.TextRange rng)
            {
                app.Application application = rng.Application;

                rng.Select();

                return application.ActiveWindow.Selection.TextRange2;
            }
            public static app.TextRange ToTextRange(this TextRange2 rng) {
                // The TextRange2 Application comes back untyped, so it is cast. If the cast fails,
                // application is null and reading its window throws.
                app.Application application = rng.Application as app.Application;

                rng.Select();

                // The selection is left on rng after this returns.
                return application.ActiveWindow.Selection.TextRange;
            }
            
            /// <summary>
            /// Returns the 1-based index of the first paragraph whose end position, Start plus
            /// Length, is past selStart. Example: for "Ab\rCd" the paragraphs end at 4 and 6, so
            /// selStart 5 gives 2.
            /// </summary>
            public static int GetSelectionStartParIndex(this TextRange2 tr, int selStart)
            {
                int startParInd = -1;
                int pcnt = tr.Paragraphs.Count;

                for (int pind = 1; pind <= pcnt; pind++)
                {
                    if (tr.Paragraphs[pind].Start + tr.Paragraphs[pind].Length > selStart)
                    {
                        startParInd = pind;
                        break;
                    }
                }
                // Reached when no paragraph matched. If selStart is past the end of the text, the
                // last paragraph is used. Otherwise, or when there are no paragraphs, -1 is
                // returned.
                if (startParInd == -1 && pcnt > 0)
                {
                    if (selStart > tr.Text.Length)
                    {
                        // Empty text, or text ending in a paragraph mark, means the caret is on an
                        // empty paragraph, so the user is asked to type something first.
                        if (tr.Text.Length == 0 || tr.Text.ToCharArray().Last() == '\r')
                        {
                            throw new AppExceptionWarning("Please add some text to the selected paragraph and try again.");
                        }

                        // Example: for "Ab\rCd" (length 5) and selStart 6, no paragraph ends past
                        // 6, the text ends in 'd', and the result is 2.
                        startParInd = pcnt;
                    }
                }
                return startParInd;
            }
            /// <summary>
            /// Returns the first paragraph whose IndentLevel equals level, or null if none does.
            /// Paragraphs are read only until the first match.
            /// </summary>
            public static TextRange2 GetParagraphByLevel(this IEnumerable<TextRange2> paragraphs, int level)
            {
                return paragraphs.Where(p => p.ParagraphFormat.IndentLevel == level).FirstOrDefault();
            }
    }
}
