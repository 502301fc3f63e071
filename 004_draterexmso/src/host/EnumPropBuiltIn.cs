/*
 * Numbers the built-in document properties so code can refer to each property by a fixed integer
 * instead of its text name. The values run from 1 to 34 without gaps, and the member names are
 * kept exactly as written.
 */
namespace draterex.mso.host
{
    public enum EnumPropBuiltIn
    {
        /// <summary>
        /// Numbering starts at 1, so default(EnumPropBuiltIn), which is 0, matches no member.
        /// </summary>
        Title = 1,
        Subject = 2,
        Author = 3,
        Keywords = 4,
        Comments = 5,
        Template = 6,
        Last_author = 7,
        Revision_Number = 8,
        Application_Name = 9,
        Last_print_date = 10,
        Creation_date = 11,
        Last_save_time = 12,
        Total_editing_time = 13,
        Number_of_pages = 14,
        Number_of_words = 15,
        Number_of_characters = 16,
        Security = 17,
        Category = 18,
        Format_ = 19,
        Manager = 20,
        Company = 21,
        Number_of_bytes = 22,
        Number_of_lines = 23,
        Number_of_paragraphs = 24,
        Number_of_slides = 25,
        Number_of_notes = 26,
        Number_of_hidden_Slides = 27,
        Number_of_multimedia_clips = 28,
        Hyperlink_base = 29,
        Number_of_characters_with_spaces = 30,
        Content_type = 31,
        Content_status = 32,
        Language = 33,
        Document_version = 34
    }
}
