using System;

using System.Configuration;

namespace TorraNor.Utilities
{
	/// <summary>
	/// Helper class for access to the Application Settings file
	/// </summary>
	public static class alvevanAppSettings
	{
		/// <summary>
		/// Get the specified setting or the given default value if the specified setting is
		/// null or empty.
		/// </summary>
		/// <param name="configSettingKey">Key for the setting.</param>
		/// <param name="defaultValue">The default value if key not found.</param>
		/// <returns>The value or the default value if key not found.</returns>
		public static string GetConfigValueOrDefault(string configSettingKey, string defaultValue)
		{
			// A missing key and an empty value both give the default.
			string retVal = ConfigurationManager.AppSettings[configSettingKey];
			if (string.IsNullOrEmpty(retVal))
			{
				retVal = defaultValue;
			}
			return retVal;
		}

		/// <summary>
		/// Obsolete, use GetConfigValueOrDefault
		/// </summary>
		[Obsolete("Use GetConfigValueOrDefault instead.")]
		public static string GetSetting(string key, string defaultvalue)
		{
			return GetConfigValueOrDefault(key, defaultvalue);
		}

	}
}
