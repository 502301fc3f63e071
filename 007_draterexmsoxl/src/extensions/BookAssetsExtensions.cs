/*
 * Reads and writes per-workbook settings kept in custom document properties. Locale resolves a
 * language id through a static cache keyed by the book's full name, or its name when unsaved,
 * falling back to the built-in Language property and then the Office UI language, and stores the
 * result so later reads find it; the setter updates property and cache together.
 */
using Microsoft.Office.Core;
using draterex.infra.exceptions;
using draterex.mso.host;
using Microsoft.Office.Interop.Excel;
using draterex.utils.text;
using draterex.utils.data;
using System;
using System.Collections.Generic;

namespace draterex.mso.xl.extensions
{
    public static class BookAssetsExtensions
    {
        public static string GetTemplateName(this Workbook book)
        {
            return book.GetPropertyCustomValue<string>("LorbeTro.Theme");
        }

        /// <summary>
        /// Cached by full name (the name for unsaved books); the setter below updates the cache.
        /// </summary>
        public static Dictionary<string, int> localeCache = new Dictionary<string, int>();
        public static int Locale(this Workbook book)
        {
            // Unsaved books have an empty Path, so their Name is the key; once saved under a path
            // the key changes and the id is looked up again.
            var id = String.IsNullOrEmpty(book.Path) ? book.Name : book.FullName;
            if (!localeCache.ContainsKey(id))
            {
                Int32 langLocale = 0;
                try
                {
                    langLocale = book.GetPropertyCustomValue<int>("Landera.LID");
                }
                catch (Exception)
                {
                    // just no value
                }

                // Zero counts as missing, both when the property is absent (the read threw) and
                // when it holds 0.
                if (langLocale == default(int))
                {
                    // for backward compitibilty
                    langLocale = book.GetLocaleLegacy();
                    if (langLocale == default(int))
                    {
                        // UI language is default langauge for office 
                        langLocale = book.Application.UILanguage;
                    }
                    book.SetPropertyCustomValue("Landera.LID", langLocale);
                }
                localeCache.Add(id, langLocale);
            }
            return localeCache[id];
        }

        public static void Locale(this Workbook book, Int32 langTo)
        {
            book.DeletePropertyCustom("Landera.LID");
            book.SetPropertyCustomValue("Landera.LID", langTo);
            localeCache[String.IsNullOrEmpty(book.Path) ? book.Name : book.FullName] = langTo;
        }

        public static Int32 GetLocaleLegacy(this Workbook book)
        {
            Int32 langLcid = 0;
            string langStr = book.GetBuiltInProperty<string>(EnumPropBuiltIn.Language);
            if (langStr.HasValue())
            {
                langLcid = langStr.TryInt();
                // A numeric string such as "1033" is used as is; otherwise "ru" and "en" map to
                // the matching MsoLanguageID and any other text leaves 0.
                if (langLcid == 0)
                {
                    switch(langStr)
                    {
                        case "ru":
                            langLcid = (int)MsoLanguageID.msoLanguageIDRussian;
                            break;
                        case "en":
                            langLcid = (int)MsoLanguageID.msoLanguageIDEnglishUS;
                            break;
                    }
                }
            }

            // Numbers that are not MsoLanguageID members become 0, which makes Locale fall back to
            // the UI language.
            return Enum.IsDefined(typeof(MsoLanguageID), langLcid) ? langLcid : 0;
        }
    }
}
