/*
 * Loads theme colors and fonts into a workbook from theme files, and reads the theme's Latin
 * fonts. LoadThemeColors goes through ThemeColorSchemeReset, which logs load errors instead of
 * throwing. LoadFontsThemeAndFixFonts lets font load errors propagate, then writes the minor font
 * name onto every sheet's used cells.
 */
using draterex.infra.services.logging;
using draterex.infra.services.Message;
using Excel = Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.extensions
{
    public static class BookThemeExtensions
    {
        static public void ThemeColorSchemeReset(this Microsoft.Office.Core.OfficeTheme theme, string themeColorsSourcePath, string templateName, int uiLocale)
        {

            try
            {
                theme.ThemeColorScheme.Load(themeColorsSourcePath);
            }
            catch (System.Exception e)
            {
                // A failed load is only logged. LoadThemeColors then still shows its message, with
                // the previous colors left in place.
                Log.Error(e);
            }

        }
        static public void LoadThemeColors(this Excel.Workbook book, string themeColorsFilePath, string templateName, bool inform = false)
        {
            book.Theme.ThemeColorSchemeReset( themeColorsFilePath, templateName, book.Application.GetLocaleUid() ) ;

            if (inform)
               Msg.Info("Book colors have been reset");
        }
        static public void LoadFontsThemeAndFixFonts(this Excel.Workbook book, string fontThemePath, bool inform = false)
        {

            book.Theme.ThemeFontScheme.Load(fontThemePath);

            var themeFontMinor = book.GetThemeFontMinor();

            book.Application.ScreenUpdating = false;
            try
            {
                foreach (Excel.Worksheet ws in book.Worksheets) 
                {
                    // The name was read after the new scheme loaded, so cells get the new minor
                    // font. Screen updating comes back on in finally even if a sheet fails.
                    ws.UsedRange.Cells.Font.Name = themeFontMinor;
                }
            }
            finally
            {
                book.Application.ScreenUpdating = true;
            }
        }
        static public string GetThemeFontMinor(this Excel.Workbook book)
        {
            var thmFontMinor = book.Theme.ThemeFontScheme.MinorFont.Item(Microsoft.Office.Core.MsoFontLanguageIndex.msoThemeLatin);
            return thmFontMinor.Name;
        }
        static public string GetThemeFontMajor(this Excel.Workbook book)
        {
            var thmFontMajor = book.Theme.ThemeFontScheme.MajorFont.Item(Microsoft.Office.Core.MsoFontLanguageIndex.msoThemeLatin);
            return thmFontMajor.Name;
        }
    }
}
