/*
 * Maps Office releases to their major version numbers, skipping 11 and 13.
 */
namespace draterex.infra.constants
{
   public enum EnumHostVer
   {
      Office2007 = 12,
      Office2010 = 14,
      Office2013 = 15,
      Office2016 = 16,
   }
}
