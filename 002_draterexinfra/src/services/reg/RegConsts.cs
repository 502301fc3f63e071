/*
 * Names of the stored values for access and refresh tokens, token expiry, user profile and last
 * email; the number suffixes don't follow declaration order.
 */
namespace draterex.infra.services.reg
{
   public static class RegConsts
   {
      public const string VALUE_TOKEN_ACCESS = "Auth1";
      public const string VALUE_TOKEN_REFRESH = "Auth2";
      public const string VALUE_TOKEN_EXPIRES_AT = "Auth5";
      public const string VALUE_USER_PROFILE = "Auth3";
      public const string VALUE_USER_EMAIL_LAST = "Auth4";
   }
}
