/*
 * Short codes for Office hosts; XmlEnum sets each value's XML name, with Undefined written as
 * "NA", and only Pp, Xl and Wd carry a Description.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace draterex.infra.constants
{
   public enum EnumHostShort
   {
      [XmlEnum("NA")]
      Undefined,
      [XmlEnum("Co")]
      Co,
      [XmlEnum("Pp")]
      [Description("PowerPoint")]
      Pp,
      [XmlEnum("Xl")]
      [Description("Excel")]
      Xl,
      [XmlEnum("Wd")]
      [Description("Word")]
      Wd
   }
}
