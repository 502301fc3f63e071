/*
 * Looks up parts of a slide master: its body text placeholder and that placeholder's paragraphs,
 * and its custom layouts by name. The placeholder lookup starts from the master's second
 * placeholder. It can switch to a layout placeholder whose text contains a given string, and the
 * paragraph methods build on that result. Layout lookup first tries the exact name, then a name
 * mapped for the UI language, and throws only when asked to and both miss.
 */
using draterex.infra.exceptions;
using draterex.mso.pp.constants;
using draterex.utils.dynamic;
using draterex.utils.objects;
using Microsoft.Office.Interop.PowerPoint;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.pp.extensions
{
    public static class MasterExtensions
    {
        public static bool IsSlideMaster(this Master master)
        {
            // True only for a master whose Name is exactly SlideMaster; the comparison is
            // case-sensitive.
            return master.Name == "SlideMaster";
        }

        public static Shape GetMasterTextPlaceholder(this Master master, string placeholderText = null)
        {
            // Default result is the master's own placeholder at index 2. It is returned when no
            // text is given or when no layout placeholder matches.
            var shpPlh = master.Shapes.Placeholders[2];

            if (!string.IsNullOrWhiteSpace(placeholderText))
            {
                // Searches the placeholders on every custom layout, not on the master.
                // SingleOrDefault throws if two or more placeholders contain the text, so the text
                // must be unique across all layouts.
                var shpFound = master.CustomLayouts.Cast<CustomLayout>()
                    .SelectMany(cl => cl.Shapes.Cast<Shape>()
                    .Where(s => s.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder))
                    .SingleOrDefault(s => s.TextFrame2.TextRange.Text.Contains(placeholderText));

                if (shpFound != null)
                {
                    shpPlh = shpFound;
                }
            }

            return shpPlh;
        }

        public static IEnumerable<Microsoft.Office.Core.TextRange2> GetMasterTextParagraphs(this Master master, string placeholderName = null)
        {
            var shp = master.GetMasterTextPlaceholder(placeholderName);

            // Passing -1 for both start and length requests every paragraph of the text. The
            // string given to this method is passed on as the text to search for, not as a shape
            // name.
            return shp.TextFrame2.TextRange.Paragraphs[-1, -1].Cast<Microsoft.Office.Core.TextRange2>();
        }

        public static Microsoft.Office.Core.TextRange2 GetMasterTextParagraphByLevel(this Master master, int level, string placeholderName = null)
        {
            var trLevels = master.GetMasterTextParagraphs(placeholderName);
            return trLevels.GetParagraphByLevel(level);
        }

        /// <summary>
        /// Get Custom Layout by Name. If not found return NULL
        /// </summary>
        /// <param name="master"></param>
        /// <param name="layoutName"></param>
        /// <param name="throw">Throw exception if not found</param>
        public static CustomLayout GetCustomLayoutByName(this Master master, string layoutName, bool @throw = false)
        {
            // Exact-name match; SingleOrDefault throws if two layouts share the name. On a miss
            // the name is retried through GetLocalName, e.g. Title Slide under a Russian UI is
            // looked up by its localized name.
            var cl = master.CustomLayouts.Cast<CustomLayout>().SingleOrDefault(c => c.Name == layoutName);
            if (cl == null)
            {
                cl = master.CustomLayouts.Cast<CustomLayout>().SingleOrDefault(c => c.Name == GetLocalName(master, layoutName));
                if (cl == null && @throw)
                {
                    throw new AppException($"Layout {layoutName} not found in {master.Name}");
                }
            }
            return cl;
        }

        public static CustomLayout GetCustomLayoutByName(this Master master, EnumLayoutName layoutName, bool @throw = false)
        {
            return master.GetCustomLayoutByName(layoutName.GetDescription(), @throw);
        }

        #region locale

        private static string GetLocalName(Master master, string name)
        {
            var resultName = name;

            // Only a Russian UI gets localized names. Other UI languages return the name unchanged.
            if (master.Application.GetLocaleUi() == (int)Microsoft.Office.Core.MsoLanguageID.msoLanguageIDRussian)
            {
                switch (name)
                {
                    case "Title Slide":
                        resultName = "Титульный слайд";
                        break;
                    case "Title Only":
                        resultName = "Только заголовок";
                        break;
                }
            }
            return resultName;
        }

        #endregion locale
    }
}
