namespace draterex.mso.host
{
    /// <summary>
    /// Ids of built-in document properties, numbered from 1; the numbers are the indexes the host
    /// uses, so values must not shift.
    /// </summary>
    public enum EnumPropBuiltIn
    {
        Title = 1,
        Subject = 2,
        Author = 3,
        Keywords = 4,
        Comments = 5,
        Template = 6,
        Theme = 7,
        Last_author = 8,
        Revision_Number = 9,
        Application_Name = 10,
        Last_print_date = 11,
        Creation_date = 12,
        Last_save_time = 13,
        Total_editing_time = 14,
        Number_of_pages = 15,
        Number_of_words = 16,
        Number_of_characters = 17,
        Security = 18,
        Category = 19,
        /// <summary>
        /// The trailing underscore keeps this member name apart from the Format name.
        /// </summary>
        Format_ = 20,
        Manager = 21,
        Company = 22,
        Number_of_bytes = 23,
        Number_of_lines = 24,
        Number_of_paragraphs = 25,
        Number_of_slides = 26,
        Number_of_notes = 27,
        Number_of_hidden_Slides = 28,
        Number_of_multimedia_clips = 29,
        Hyperlink_base = 30,
        /// <summary>
        /// Listed after the page, word and character counts even though it counts characters too,
        /// because the numbering fixes its place.
        /// </summary>
        Number_of_characters_with_spaces = 31,
        Content_type = 32,
        Content_status = 33,
        Language = 34,
        Document_version = 35
    }
}
