namespace draterex.utils.images.Colors
{
    /// <summary>
    /// An RGB color in the form Office color properties take it: OleValue packs red, green and blue
    /// into one int (red in the low byte), as ColorFormat.RGB expects.
    /// </summary>
    public class ColorRgb
    {
        public ColorRgb(int red, int green, int blue)
        {
            OleValue = red | (green << 8) | (blue << 16);
        }

        public int OleValue { get; }
    }
}
