/*
 * Finds the body placeholder on a slide that corresponds to the section zone of the master's
 * TitleOnly layout. The zone is picked on the layout, by the name "Section" first and then as the
 * top-most body placeholder. The slide's body placeholder whose top and left are within 10 points
 * of the zone is then returned. The result is null when the layout is missing, hides master
 * shapes, or has no zone.
 */
using draterex.infra.exceptions;
using draterex.mso.pp.constants;
using draterex.utils.objects;
using System;
using System.Linq;
using Core = Microsoft.Office.Core;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class SlidePartSectionExtension
    {

        public static ppt.Shape GetSectionPart(this ppt.Slide slide)
        {
            ppt.Shape section = null;

            // A null slide throws before any presentation access.
            if (slide == null) throw new AppException($"{nameof(GetSectionPart)}: argument {nameof(slide)} is null");

            var sldMaster = slide.GetPresentation().SlideMaster;
            var tiOnlyLayout = sldMaster.GetCustomLayoutByName(EnumLayoutName.TitleOnly, false);

            if (tiOnlyLayout != null && tiOnlyLayout.DisplayMasterShapes == Core.MsoTriState.msoTrue)
            {
                //dynamically detect the presentation designer intended section placeholder
                //first look by name
                var secZone = tiOnlyLayout.Shapes.Cast<ppt.Shape>().SingleOrDefault(shp =>
                        shp.Type == Core.MsoShapeType.msoPlaceholder &&
                        shp.PlaceholderFormat.Type == ppt.PpPlaceholderType.ppPlaceholderBody &&
                        shp.Name == "Section");

                //last resource to look by location
                if (secZone == null)
                {
                    secZone = tiOnlyLayout.Shapes.Cast<ppt.Shape>()
                        .Where(shp => shp.Type == Core.MsoShapeType.msoPlaceholder
                            && shp.PlaceholderFormat.Type == ppt.PpPlaceholderType.ppPlaceholderBody)
                        .MinBy(shp => shp.Top); //top most placeholder is the one
                }

                if (secZone != null)
                {

                    var top = secZone.Top;
                    var left = secZone.Left;

                    // SingleOrDefault throws if two slide body placeholders fall within 10 points
                    // of the zone.
                    section = slide.Shapes.Cast<ppt.Shape>().SingleOrDefault(shp =>
                    shp.Type == Core.MsoShapeType.msoPlaceholder &&
                     shp.PlaceholderFormat.Type == ppt.PpPlaceholderType.ppPlaceholderBody &&
                     Tolerance(shp.Top, top, 10) &&
                     Tolerance(shp.Left, left, 10)
                    );
                }

            }


            return section;
        }


        /// <summary>
        /// Strict comparison: a difference of exactly maxdiffernce does not count as a match.
        /// </summary>
        static bool Tolerance(float inValue, float refValue, int maxdiffernce) => Math.Abs(inValue - refValue) < maxdiffernce;
    }
}
