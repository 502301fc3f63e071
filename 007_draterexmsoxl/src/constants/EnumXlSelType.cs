/*
 * Selection kinds numbered from 1: Range is 1, Chart 2, Other 3 and None 4.
 */
namespace draterex.mso.xl.constants
{
    public enum EnumXlSelType
    {
        Range = 1,
        Chart,
        Other,
        None,
    }
}
