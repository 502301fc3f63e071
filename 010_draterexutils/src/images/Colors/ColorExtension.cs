/*
 * Two enums that name color slots: one says whether a color is used as a fill or a line, the other
 * names the themed color role.
 */
namespace draterex.utils.images.Colors
{
    public enum EnumColorTarget
    {
        Fill,
        Line
    }
    /// <summary>
    /// Members take the implicit values 0, 1, 2 and so on in declaration order, so inserting a
    /// member shifts every later value.
    /// </summary>
    public enum EnumColors
    {
        Text,
        Background,
        Text2,
        TableBorder,
        Background2,
        Accent1,
        HighlightCircle,
        FillMeduim,
        FillDark,
        BulletPoint1,
        FillAccent1,
        FillAccent1Light,
        FillAccent2,
        FillAccent2Light,
        FillAccent3,
        FillAccent3Light,
        FillAccent4,
        FillAccent4Light,
        FillAccent5,
        FillAccent5Light,
        FillAccent6,
        FillAccent6Light,
        Hyperlink,
        FollowedHyperlink
    }
}
