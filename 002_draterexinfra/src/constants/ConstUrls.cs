/*
 * Base URLs are read once, at type initialisation, from environment variables through
 * Env.GetVariable, each given a literal URL as second argument; two fixed link constants follow.
 */
using draterex.utils.env;

namespace draterex.infra.constants
{
	public static class ConstUrls
	{
		public static string LANDERA_SITE = Env.GetVariable("LANDERA2_URL_SITE", "https://portal.example");

		public static string LANDERA_API = Env.GetVariable("LANDERA2_URL_API", "https://portal.example");

		public static string LANDERA_CDN = Env.GetVariable("LANDERA2_URL_CDN", "https://files.portal.example");

		public const string LANDERA_TELEGRAM_CHANNEL = "https://t.me/s/example_channel";
		public const string LANDERA_GOOGLE_GROUPS = "https://groups.google.com/g/example-group";
	}
}
