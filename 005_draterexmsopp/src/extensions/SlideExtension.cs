/*
 * Slide-level helpers that find the content area, set the title, and read section names. It also
 * holds empty text placeholders open with temporary text while a callback runs. Section names go
 * through GetSectionIndex, which returns -1 when the presentation has no sections, and then
 * through CleanSectName, which strips marker characters.
 */
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.mso.host.extensions;
using draterex.utils.objects;
using System;
using System.Diagnostics;
using System.Linq;
using Core = Microsoft.Office.Core;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class SlideExtension
    {


        /// <summary>
        /// Uses the custom layout's shape named "CONTENT_AREA" if present, otherwise the master's
        /// text placeholder, and copies its geometry.
        /// </summary>
        public static Position<float> GetSlideContentAreaPosition(this ppt.Slide slideActive)
        {

            ppt.Shape shpTEMPLATE = slideActive.CustomLayout?.Shapes.Cast<ppt.Shape>().FirstOrDefault(sh => sh.Name == "CONTENT_AREA");
            if (shpTEMPLATE == null) { shpTEMPLATE =slideActive.Master.GetMasterTextPlaceholder(); }
            return new Position<float>()
            {
                Top = shpTEMPLATE.Top,
                Left = shpTEMPLATE.Left,
                Width = shpTEMPLATE.Width,
                Height = shpTEMPLATE.Height
            };
        }


        /// <summary>
        /// Does nothing if the slide has no title; the asserts run only in debug builds.
        /// </summary>
        public static void SetSlideTitleText(this ppt.Slide slide, string text)
        {
            Debug.Assert(slide != null);
            Debug.Assert(text != null);

            var shps = slide.Shapes;
            if (shps.HasTitle == Core.MsoTriState.msoTrue)
            {
                shps.Title.TextFrame.TextRange.Text = text;
            }
        }


        public static ppt.Presentation GetPresentation(this ppt.Slide slide) => slide.Parent;


        /// <summary>
        /// Empty text placeholders get temporary text while the callback runs; placeholders holding
        /// a picture, table or chart have no text frame and are left alone. The finally block
        /// clears that text again even if the callback throws.
        /// </summary>
        public static void ProtectPlaceholders(this ppt.Slide slide, Action callback)
        {
            //ProtectEmptyPlaceholders
            var phs = slide.Shapes.Cast<ppt.Shape>()
                .Where(s => s.Type == Core.MsoShapeType.msoPlaceholder && s.HasTextFrame == Core.MsoTriState.msoTrue && s.TextFrame.HasText == Core.MsoTriState.msoFalse)
                .ToList();

            // ToList fixes the set before text is written. A lazy query would re-run in finally,
            // find no empty placeholders, and leave the temporary text behind.
            phs.ForEach(s => s.TextFrame2.TextRange.Text = "[temp text, please remove]");
            try
            {
                callback();
            }
            finally
            {
                phs.ForEach(s => s.TextFrame2.DeleteText());
            }


        }

        #region SECTIONS
        /// <summary>
        /// False when the layout name contains "Letter" (a case-sensitive match), true for every
        /// other layout.
        /// </summary>
        public static bool HasSectionPlaceholder(this ppt.Slide slide)
        {
            //special purpose slides for letter generation do not have section name
            string[] letterLayouts = new[] { "Letter" };
            return !letterLayouts.Any(ln => slide.CustomLayout.Name.Contains(ln));
        }

        /// <summary>
        /// Returns an empty string when the presentation has no sections; the raw name with markers
        /// is kept only when keepTokens is true.
        /// </summary>
        public static string GetSectionName(this ppt.Slide slide, bool keepTokens = false)
        {
            var name = string.Empty;

            var idx = slide.GetSectionIndex();
            if (idx > -1)
            {
                name = slide.GetPresentation().SectionProperties.Name(idx);
                if (!keepTokens)
                {
                    name = CleanSectName(name);
                }
            }
            return name;

        }
        
        /// <summary>
        /// Each Replace removes every occurrence, not just the leading one. For "#~[Intro]",
        /// removing "#" gives "~[Intro]", removing "~" gives "[Intro]", and removing the brackets
        /// gives "Intro". "~#x" loses only "~" and becomes "#x", because "#" is checked first.
        /// </summary>
        public static string CleanSectName(this string name)
        {
            if (string.IsNullOrEmpty(name)) { return string.Empty; }

            //need to remove certain chars used by sct as settings
            if (name.StartsWith("#"))
            {
                name = name.Replace("#", "");
            }

            if (name.StartsWith("~"))
            {
                name = name.Replace("~", "");
            }

            //remove square brackets (also a lone closing one if the opening one is there)
            if (name.Contains("["))
            {
                name = name.Replace("[", "");
                name = name.Replace("]", "");
            }

            return name.Trim();
        }


        /// <summary>
        /// The slide's own section index is read only when the presentation defines at least one
        /// section.
        /// </summary>
        public static int GetSectionIndex(this ppt.Slide slide)
        {
            int idx = -1;

            if (slide.GetPresentation().SectionProperties.Count > 0)
            {
                idx = slide.sectionIndex;
            }
            return idx;
        }


        #endregion


    }
}
