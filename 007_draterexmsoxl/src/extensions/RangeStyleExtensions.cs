/*
 * Sets a range's fill colour by converting a .NET Color to the OLE value Excel expects; Color.Red,
 * for example, becomes 255.
 */
using draterex.infra.services.logging;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.extensions
{
    public static class RangeStyleExtensions
    {
        public static void SetBackgroundColor(this Range range, System.Drawing.Color color)
        {
            range.Interior.Color = System.Drawing.ColorTranslator.ToOle(color);
        }
    }
}
