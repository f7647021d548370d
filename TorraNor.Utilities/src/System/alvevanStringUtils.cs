/*
 * String extension helpers: comma splitting with trimming and an optional case change, cutting
 * characters off either end, bounded left and right slices, file-name cleaning through
 * alvevanFileUtilities, and Guid and decimal parsing that give null or zero instead of throwing.
 */
using System;

using TorraNor.Utilities.IO;

namespace System
{
	public static class alvevanStringUtils
	{
		public static string[] SplitCsv(this string sourceStr)
		{
			return SplitCsv(sourceStr, false, false);
		}
		public static string[] SplitCsvToLower(string sourceStr)
		{
			return SplitCsv(sourceStr, true, false);
		}
		public static string[] SplitCsvToUpper(string sourceStr)
		{
			return SplitCsv(sourceStr, false, true);
		}
		/// <summary>
		/// Splits on every comma with no quote handling and trims each token; null or empty input
		/// gives null, not an empty array. " a, B ,c" gives a, B and c, or a, b and c when lowered.
		/// </summary>
		private static string[] SplitCsv(string sourceStr, bool toLower, bool toUpper)
		{
			string[] TokensArray = null;
			if (!string.IsNullOrEmpty(sourceStr))
			{
				TokensArray = sourceStr.Split(',');
				for (int i = 0; i < TokensArray.Length; i++)
				{
					string t = TokensArray[i].Trim();
					if (toLower) t = t.ToLower();
					else if (toUpper) t = t.ToUpper();
					TokensArray[i] = t;
				}
			}
			return TokensArray;
		}

		/// <summary>
		/// Cuts the end first, then the start: "[abc]" with 1 and 1 becomes "[abc", then "abc".
		/// Counts above the length throw.
		/// </summary>
		public static string RemoveFirstAndLast(this string source, int numberOfCharsToRemoveFromTheBeginning, int numberOfCharsToRemoveFromTheEnd)
		{
			return source.RemoveLast(numberOfCharsToRemoveFromTheEnd).Substring(numberOfCharsToRemoveFromTheBeginning);
		}

		public static string RemoveLast(this string source, int numberOfCharsToRemoveFromTheEnd)
		{
			return source.Substring(0, source.Length - numberOfCharsToRemoveFromTheEnd);
		}

		public static string AsValidFilename(this string source)
		{
			return alvevanFileUtilities.MakeValidFilename(source);
		}

		/// <summary>
		/// A count larger than the string returns it whole: "hello".Left(10) is "hello", and
		/// "hello".Right(3) is "llo".
		/// </summary>
		public static string Left(this string source, int maxChars)
		{
			return source.Substring(0, Math.Min(source.Length, maxChars));
		}

		public static string Right(this string source, int maxChars)
		{
			return source.Substring(Math.Max(0, source.Length - maxChars));
		}

		[System.Diagnostics.DebuggerHidden]
		public static Guid? AsGuid(this string source)
		{
			if (!string.IsNullOrEmpty(source))
			{
				var len = source.Length;
				// Only lengths from 32 bare digits up to 38 with braces are parsed; other lengths
				// and failed parses give null.
				if (len >= 32 && len <= 38)
				{
					try
					{
						return new Guid(source);
					}
					catch { }
				}
			}
			return null;
		}

		public static bool IsGuid(this string source)
		{
			return AsGuid(source).HasValue;
		}

		/// <summary>
		/// Reads a number as displayed under the current culture, e.g. "1,234.50". Empty or
		/// invalid text gives 0.
		/// </summary>
		public static decimal ToDecimal(this string source)
		{
			decimal result;
			if (decimal.TryParse(source, Globalization.NumberStyles.Number, Globalization.CultureInfo.CurrentCulture, out result))
				return result;
			return 0m;
		}

	}

}
