/*
 * Works out once per process whether the code runs as development, staging or production. It uses
 * a marker file next to the assembly and a user-level environment variable, and caches each answer
 * in a nullable field on first read.
 */
using System;
using System.IO;
using System.Reflection;
using draterex.utils.dynamic;

namespace draterex.infra.constants
{
	public static class ConstEnv
	{
		private const string ENV_MODE = "LANDERA2_ENV";
		private const string ENV_MODE_DEVELOPMENT = "development";
		private const string ENV_MODE_STAGING = "staging";
		private const string ENV_MODE_PRODUCTION = "production";

		private static string currentEnvironment = null;

		public static string CurrentEnvironment
		{
			get
			{
				// Development wins over staging, so a dev build with LANDERA2_ENV=staging still
				// reports development.
				currentEnvironment ??= IsDevApp ? ENV_MODE_DEVELOPMENT : (IsStaging ? ENV_MODE_STAGING : ENV_MODE_PRODUCTION);
				return currentEnvironment;
			}
		}

		private static bool? isProduction = null;

		public static bool IsProduction
		{
			get
			{
				isProduction ??= !IsDevApp && !IsStaging;
				return (bool)isProduction;
			}
		}

		private static bool? isStaging = null;

		public static bool IsStaging
		{
			get
			{
				if (isStaging == null)
				{
					// Only the user-scope variable is read, not the process or machine one, and
					// the match is exact and case-sensitive, so "Staging" counts as production.
					string envVal = Environment.GetEnvironmentVariable(ENV_MODE, EnvironmentVariableTarget.User);
					isStaging = envVal == ENV_MODE_STAGING;
				}
				return (bool)isStaging;
			}
		}

		private static bool? isDevApp = null;

		public static bool IsDevApp
		{
			get
			{
				// A devenv.xml file in the assembly's directory marks a development build; once
				// cached, adding or removing the file later has no effect.
				isDevApp ??= File.Exists(Path.Combine(typeof(ConstEnv).Assembly.GetAssemblyDir(), "devenv.xml"));
				return (bool)isDevApp;
			}
		}
	}
}
