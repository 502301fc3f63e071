/*
 * Reads and deletes PowerPoint guides through extension methods on the interop Guides collection
 * and on Presentation. TryGetExistingGuides chooses which guide collections to read based on the
 * active pane's view type. It turns each collection into GuideInfo position and orientation pairs
 * through ToList. Any failure is swallowed, including the AppException that ToList raises and the
 * error thrown for unsupported views, so the caller gets whatever was collected before the
 * failure, possibly an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;
using draterex.infra.exceptions;

namespace draterex.mso.pp.extensions
{
    public static class GuidesExtensions
    {
        public static void Delete(this Guides guides)
        {
            if (guides.Count > 0)
            {
                // Copies the guides into an array first, so each deletion does not change the live
                // collection that the loop is walking.
                Guide[] deleteGuides = guides.Cast<Guide>().ToArray();
                foreach (Guide g in deleteGuides)
                {
                    g.Delete();
                }
            }
        }

        /// <summary>
        /// Combines guides from Slide, SlideMaster, CustomLayout and Presentation level
        /// </summary>
        /// <param name="pres">Presentation to get guides from</param>
        /// <returns>List of horizontal and vertical guides of current view</returns>
        public static List<GuideInfo> TryGetExistingGuides(this Presentation pres)
        {
            List<GuideInfo> gi = new List<GuideInfo>();
            try
            {
                // Reading ActiveWindow or ActivePane can throw, for example when no window is
                // open; the catch below turns that into an empty result.
                switch (pres.Application.ActiveWindow.ActivePane.ViewType)
                {
                    case PpViewType.ppViewSlide:
                        Slide currSlide = pres.Application.ActiveWindow.View.Slide;
                        // In slide view, the result holds the master's guides first, then the
                        // layout's, then the presentation-level guides.
                        gi.AddRange(currSlide.Design.SlideMaster.Guides.ToList());
                        gi.AddRange(currSlide.CustomLayout.Guides.ToList());
                        gi.AddRange(pres.Guides.ToList());
                        break;
                    case PpViewType.ppViewSlideMaster:
                        // The view's slide is read as dynamic because, in master view, the
                        // selected item may or may not have a Design; its Guides is cast back to
                        // the interop type before ToList.
                        dynamic currVSlide = pres.Application.ActiveWindow.View.Slide;
                        dynamic guides = currVSlide.Guides; 
                        gi.AddRange(((Guides)guides).ToList());

                        // Any item not named "SlideMaster" is treated as a layout, so its design's
                        // master guides are appended after its own.
                        if (currVSlide.Name != "SlideMaster")
                        {
                            var design = currVSlide.Design;
                            var gs = design.SlideMaster.Guides;
                            gi.AddRange(((Guides)gs).ToList());
                        }
                        break;
                    case PpViewType.ppViewNotesPage:
                    case PpViewType.ppViewNotesMaster:
                    case PpViewType.ppViewOutline:
                    case PpViewType.ppViewSlideSorter:
                    case PpViewType.ppViewTitleMaster:
                    case PpViewType.ppViewNormal:
                    case PpViewType.ppViewPrintPreview:
                    case PpViewType.ppViewThumbnails:
                    case PpViewType.ppViewMasterThumbnails:
                    default:
                        // Thrown on purpose so the catch below ends the method; these views return
                        // an empty list.
                        throw new NotImplementedException("Unsuppored view for Guides info readout");
                }
            }
            catch (Exception)
            {
                // not all view support guides
            }

            // The list may be partial: if a later AddRange fails, the guides already added are
            // still returned.
            return gi;
        }

        public static List<GuideInfo> ToList(this Guides guides)
        {
            List<GuideInfo> gi = new List<GuideInfo>();
            try
            {
                gi.AddRange(guides.Cast<Guide>().Select(g => new GuideInfo(g.Position, g.Orientation)));
            }
            catch (Exception e)
            {
                // Wraps any enumeration or property failure. Inside TryGetExistingGuides this
                // exception is caught and discarded.
                throw new AppException("This version of office does not support operations with Guides. You may consider upgrading your Office.", e);
            }

            return gi;
        }
    }
}
