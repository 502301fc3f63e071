using System;

namespace draterex.infra.services.reg
{
    /// <summary>
    /// The signed-in user's tokens and profile, stored as values under ConstReg.KEY_APP.
    /// </summary>
    public static class RegLanderaAuth
    {
        public static string Token
        {
            get => RegLandera.GetValueString(RegConsts.VALUE_TOKEN_ACCESS);
            set => RegLandera.SetValue(value, RegConsts.VALUE_TOKEN_ACCESS);
        }

        public static string TokenRefresh
        {
            get => RegLandera.GetValueString(RegConsts.VALUE_TOKEN_REFRESH);
            set => RegLandera.SetValue(value, RegConsts.VALUE_TOKEN_REFRESH);
        }

        /// <summary>
        /// UTC, stored as ticks; DateTime.MinValue when not set.
        /// </summary>
        public static DateTime TokenExpiresAt
        {
            get => new DateTime(RegLandera.GetValueLong(RegConsts.VALUE_TOKEN_EXPIRES_AT, defVal: 0), DateTimeKind.Utc);
            set => RegLandera.SetValue(value.Ticks, RegConsts.VALUE_TOKEN_EXPIRES_AT);
        }

        /// <summary>
        /// The stored profile value as written (the account module writes it encrypted).
        /// </summary>
        public static string User => RegLandera.GetValueString(RegConsts.VALUE_USER_PROFILE);
    }
}
