/*
 * Holds the custom document property names under which files record a theme, an LID, a PID and an
 * entity.
 */
namespace draterex.mso.constants
{
    public static class ConstMsoProps
    {
        public const string FILE_PROPERTY_THEME = "LorbeTro.Theme";
        public const string FILE_PROPERTY_LID = "Landera.LID";
        public const string FILE_PROPERTY_PID = "Landera.PID";
        public const string FILE_PROPERTY_ENTITY = "Landera.Entity";
    }
}
