/*
 * Helpers over a presentation: template and theme font names, finding layouts and master shapes,
 * trimming slides to a selection, reading the active slide, and closing a blank presentation. The
 * selection and active-slide lookups read the application's active window, so they reflect what is
 * selected or shown there. Problems with slides or the selection raise AppExceptionWarning with a
 * user-facing message; GetSlideActive does so only when asked to. The lookup helpers return null
 * instead.
 */
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.pp.extensions
{
    public static class PresExtensions
    {
        public static string GetTemplateName(this Presentation pres)
        {
            // A custom property takes priority. When it is missing or empty, the name of the slide
            // master's design is used.
            var templateName = pres.GetPropertyCustomValue<string>("LorbeTro.Theme");
            if (string.IsNullOrEmpty(templateName))
            {
                templateName = pres.SlideMaster.Design.Name;
            }
            return templateName;
        }

        public static string GetThemeFontMajor(this Presentation pres)
        {
            // Returns the Latin-script face of the theme's major font; GetThemeFontMinor below
            // does the same for the minor font.
            var fontTh = pres.SlideMaster.Theme.ThemeFontScheme.MajorFont.Item(MsoFontLanguageIndex.msoThemeLatin);
            return fontTh.Name;
        }

        public static string GetThemeFontMinor(this Presentation pres)
        {
            var fontTh = pres.SlideMaster.Theme.ThemeFontScheme.MinorFont.Item(MsoFontLanguageIndex.msoThemeLatin);
            return fontTh.Name;
        }

        /// <summary>
        /// Gets slide by layout name. If not found returns NULL
        /// </summary>
        /// <param name="pres"></param>
        /// <param name="layoutName"></param>
        public static CustomLayout GetSlideByLayoutName(this Presentation pres, string layoutName)
        {
            foreach (Slide sld in pres.Slides)
            {
                // Substring match, so the first slide whose layout name contains the text wins,
                // e.g. Title matches both Title Slide and Title Only. The layout is returned, not
                // the slide.
                if (sld.CustomLayout.Name.Contains(layoutName))
                {
                    return sld.CustomLayout;
                }
            }
            return null;
        }

        #region slides

        public static void RemoveSlidesByIndex(this Presentation pres, List<int> selectedIndexes)
        {
            // The listed indexes mark the slides to keep, and every other slide is deleted.
            // Indexes are turned into SlideIDs first because deleting slides renumbers the
            // indexes.
            List<int> selectedSlideIds = pres.Slides.Range(selectedIndexes.ToArray())
                .Cast<Slide>()
                .Select(s => s.SlideID)
                .ToList();

            // Walks backward so a deletion never shifts a slide not yet visited. For example, with
            // five slides and [2, 4] kept, slides 5, 3 and 1 are deleted in that order.
            for (var i = pres.Slides.Count; i > 0; i--)
            {
                if (!selectedSlideIds.Contains(pres.Slides[i].SlideID))
                    pres.Slides[i].Delete();
            }
        }

        public static List<int> GetSlidesSelection(this Presentation pres)
        {
            var selectionIndexes = new List<int>();

            if (pres.Slides.Count == 0)
                throw new AppExceptionWarning("Please add slides and try again.");

            var slidesRange = pres.Application.ActiveWindow.Selection.SlideRange;
            var slidesList = slidesRange.Cast<Slide>().ToList();
            selectionIndexes.AddRange(slidesList.Select(s => s.SlideIndex));

            return selectionIndexes;
        }

        #endregion slides

        public static Shape GetMasterShapeByName(this Presentation pres, string shpName)
        {
            // First shape on the slide master with this exact name, or null; layouts and slides
            // are not searched.
            return pres.SlideMaster.Shapes.Cast<Shape>().Where(s => s.Name == shpName).FirstOrDefault();
        }

        /// <summary>
        /// Returns the active slide. Returns Null if no slides in presentation.
        /// </summary>
        /// <param name="pres"></param>
        /// <param name="throwIfNull">Show warning message if slide not found</param>
        public static Slide GetSlideActive(this Presentation pres, bool throwIfNull = false)
        {
            Slide result = null;

            string vMsg = "Please select a slide (Slides) first";

            if (pres != null)
            {
                if (pres.Slides.Count > 0)
                {
                    //selection
                    if (pres.Application.GetSelectionType() == PpSelectionType.ppSelectionSlides)
                    {
                        var rangeSel = pres.Application.GetSlideRangeSelected(throwIfNull);
                        if (rangeSel != null && rangeSel.Count > 1)
                        {
                            vMsg = "Multiple Slides selected. Please select single slide.";
                        }
                        else if (rangeSel != null)
                        {
                            result = rangeSel[1];
                        }
                    }

                    //find active slide index
                    else
                    {
                        var vSlide = 0;

                        var wnd = pres.Application.ActiveWindow;
                        // Only normal, slide and notes page views yield a slide. Any other view
                        // leaves vSlide at 0, so the result stays null.
                        switch (wnd.View.Type)
                        {
                            case PpViewType.ppViewNormal:
                                {
                                    // Activates the second pane before reading View.Slide in
                                    // normal view.
                                    wnd.Panes[2].Activate();
                                    vSlide = ((Slide)wnd.View.Slide).SlideIndex;
                                    break;
                                }
                            case PpViewType.ppViewSlide:
                            case PpViewType.ppViewNotesPage:
                                {
                                    vSlide = ((Slide)wnd.View.Slide).SlideIndex;
                                    break;
                                }
                        }
                        if (vSlide > 0)
                        {
                            result = pres.Slides[vSlide];
                        }
                        else
                        {
                            vMsg = "Please select a slide (Slides) first";
                        }
                    }
                }
                else
                {
                    vMsg = "Please add slides and try again.";
                }
            }

            // A null result throws only when throwIfNull is set, and it carries the message chosen
            // by the branch that failed. Otherwise callers get null.
            if (result == null && throwIfNull)
                throw new AppExceptionWarning(vMsg);

            return result;
        }
        /// <summary>
        /// Closes the presentation only when it has never been saved to disk (empty Path) and has
        /// no unsaved changes; in every other case it stays open.
        /// </summary>
        public static void CloseIfBlank(this Presentation activePres)
        {
            if (activePres == null)
                return;

            string fullName = string.Empty;
            try
            {
                // A failure reading Path is treated as no path, so the check goes on.
                fullName = activePres.Path;
            }
            catch (Exception)
            {
            }
            if (!string.IsNullOrEmpty(fullName))
                return;

            MsoTriState saved = MsoTriState.msoFalse;
            try
            {
                // If Saved cannot be read it stays msoFalse, which keeps the presentation open.
                saved = activePres.Saved;
            }
            catch (Exception)
            {
            }
            if (saved == MsoTriState.msoFalse)
                return;

            try
            {
                activePres.Close();
            }
            catch (Exception ex)
            {
                // Close errors are logged and not rethrown.
                Log.Error(ex);
            }
        }
    }
}
