/*
 * Plain data holders for number formats: DataFormatBase keeps the raw format string given to its
 * constructor and returns it from ToString, while the two internal classes only carry properties.
 */
using System;

namespace draterex.mso.xl.models
{
    public class DataFormatBase
    {
        public Int32 Type { get; set; }

        public String RawFormat { get; set; }

        public DataFormatBase(String numberFormat) => RawFormat = numberFormat;

        public override String ToString() => RawFormat;
    }

    class DataFormatDate
    {
    }

    class DataFormatNumber
    {
        public String PositiveRaw { get; set; }

        public String NegativeRaw { get; set; }

        public String ZeroRaw { get; set; }
    }    
}
