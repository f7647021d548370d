/*
 * Matches text against a pattern that uses * and ? wildcards, case-insensitive by default.
 */
using System;

using System.Text.RegularExpressions;

namespace TorraNor.Utilities
{
	public class alvevanRegex
	{
		public static bool IsMatch(string input, string pattern)
		{
			return IsMatch(input, pattern, RegexOptions.IgnoreCase);
		}

		public static bool IsMatch(string input, string pattern, RegexOptions options)
		{
			var p = pattern;
			if (!string.IsNullOrEmpty(p))
			{
				// Sql to dotNet wildcards
				if (p[0] != '@')
				{
					// Other regex characters stay active and the match is not anchored: "ab*"
					// becomes "ab.*" and matches "xaby". A leading '@' passes the rest through
					// unchanged.
					p = p.Replace("*", ".*");
					p = p.Replace("?", ".");
				}
				else
				{
					p = p.Substring(1);
				}
			}
			return Regex.IsMatch(input, p, options);
		}
	}
}
