/*
 * Data format kinds for XML serialization, each written under its own member name.
 */
using System.Xml.Serialization;

namespace draterex.mso.xl.models
{
    public enum DataFormatType
    {
        [XmlEnum("Number")] Number,
        [XmlEnum("Date")] Date,
        [XmlEnum("Text")] Text
    }
}
