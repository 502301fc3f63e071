/*
 * Stores and caches a language ID for each presentation and, when it is set, applies it to the
 * text of the shapes. The getter reads a custom property, seeds it from the presentation's default
 * language when the value is 0, and keeps the result in a static cache. The setter writes the
 * language, the property and the cache, then walks the slide master's shapes, its layouts' shapes
 * and the slides' shapes.
 */
using draterex.utils.objects;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.pp.extensions
{
    public static class PresLocaleExtensions
    {
        /// <summary>
        /// Cache keyed by full file name, or by name for unsaved presentations; the setter updates
        /// the entry.
        /// </summary>
        public static Dictionary<string, int> localeCache = new Dictionary<string, int>();

        public static int Locale(this Presentation pres)
        {
            // Unsaved presentations have no Path, so they are keyed by Name. After a first save
            // the key becomes FullName, and the value is read again from the property.
            var presKey = string.IsNullOrEmpty(pres.Path) ? pres.Name : pres.FullName;

            if (!localeCache.ContainsKey(presKey))
            {
                var prop = pres.GetPropertyCustomValue<int>("Landera.LID");
                // A 0 value falls back to DefaultLanguageID, which is also written back so later
                // reads find it.
                if (prop == 0)
                {
                    prop = (int)pres.DefaultLanguageID;
                    pres.SetCustomProperty("Landera.LID", prop);
                }
                localeCache.Add(presKey, prop);
            }
            return localeCache[presKey];
        }

        public static void Locale(this Presentation pres, int langTo)
        {
            pres.DefaultLanguageID = (MsoLanguageID)langTo;
            // Deleting before setting makes SetCustomProperty add a fresh property typed from the
            // int value, rather than update the old one.
            pres.DeleteCustomProperty("Landera.LID");
            pres.SetCustomProperty("Landera.LID", langTo);
            localeCache[string.IsNullOrEmpty(pres.Path) ? pres.Name : pres.FullName] = langTo;
            PresFixer(pres, (MsoLanguageID)langTo);
        }

        private static void PresFixer(Presentation pres, MsoLanguageID langTo)
        {
            pres.SlideMaster.Shapes.Cast<Shape>().ForEach(s => ShapeFixer(s, langTo));
            pres.SlideMaster.CustomLayouts.Cast<CustomLayout>().SelectMany(l => l.Shapes.Cast<Shape>()).ForEach(s => ShapeFixer(s, langTo));
            pres.Slides.Cast<Slide>().SelectMany(sld => sld.Shapes.Cast<Shape>()).ForEach(s => ShapeFixer(s, langTo));
        }

        private static void ShapeFixer(Shape shp, MsoLanguageID langTo)
        {
            // Tables set the language on each cell's shape, group items are handled one by one,
            // and any other shape is handled directly. Shapes without a text frame are left as
            // they are.
            if (shp.HasTable == MsoTriState.msoTrue)
            {
                for (int rIndex = 1; rIndex <= shp.Table.Rows.Count; rIndex++)
                {
                    for (int cIndex = 1; cIndex <= shp.Table.Columns.Count; cIndex++)
                    {
                        ShapeFrameFixer(shp.Table.Cell(rIndex, cIndex).Shape, langTo);
                    }
                }
            }
            else
            if (shp.Type == MsoShapeType.msoGroup)
            {
                if (shp.GroupItems.Count > 0)
                {
                    shp.GroupItems.Cast<Shape>().ForEach(s => ShapeFrameFixer(s, langTo));
                }
            }
            else
            {
                ShapeFrameFixer(shp, langTo);
            }
        }

        private static void ShapeFrameFixer(Shape shp, MsoLanguageID langTo)
        {
            if (shp.HasTextFrame == MsoTriState.msoTrue)
                shp.TextFrame2.TextRange.LanguageID = langTo;
        }
    }
}
