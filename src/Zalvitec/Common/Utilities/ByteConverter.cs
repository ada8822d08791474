/*
 * Turns a byte count written as a decimal string into short text such as "1.5MB". The unit is
 * picked from how many digits the string has rather than from its value.
 */
namespace Zalvitec.Common.Utilities
{
	public class ByteConverter
	{
		public const string Terabytes = "TB";
		public const string Gigabytes = "GB";
		public const string Megabytes = "MB";
		public const string Kilobytes = "KB";
		public const string Bytes = "Bytes";

		public static string ConvertBytes(string s)
		{
			string formatedByteString = string.Empty;
			// Null, empty or non-numeric text gives an empty result.
			if ((string.IsNullOrEmpty(s)) || (!IsNumeric(s)))
			{
				return string.Empty;
			}

			const int conversion = 1024;
			decimal numberToFormat;
			ulong val = ulong.Parse(s);
			// For example, "1572864" has 7 digits, so it is divided by 1024 twice to give 1.5 and
			// becomes "1.5MB". Lengths above 15 fall through to the Bytes case.
			switch (s.Length)
			{
				case 13:
				case 14:
				case 15:
					numberToFormat = (val / new decimal(conversion) / new decimal(conversion)
										/ new decimal(conversion) / new decimal(conversion));
					formatedByteString = FormatBytes(numberToFormat, eByteRange.TeraBytes);
					break;
				case 10:
				case 11:
				case 12:
					numberToFormat = (val / new decimal(conversion) / new decimal(conversion)
										/ new decimal(conversion));
					formatedByteString = FormatBytes(numberToFormat, eByteRange.GigaBytes);
					break;
				case 7:
				case 8:
				case 9:
					numberToFormat = (val / new decimal(conversion) / new decimal(conversion));
					formatedByteString = FormatBytes(numberToFormat, eByteRange.MegaBytes);
					break;
				case 4:
				case 5:
				case 6:
					numberToFormat = (val / new decimal(conversion));
					formatedByteString = FormatBytes(numberToFormat, eByteRange.KiloBytes);
					break;
				default:
					formatedByteString = FormatBytes(val, eByteRange.Bytes);
					break;
			}

			return formatedByteString;
		}

		public static string FormatBytes(decimal bytes, eByteRange range)
		{
			// The format keeps every integer digit and rounds to one decimal place, but a zero
			// value prints as nothing, so "0" comes back as just "Bytes".
			string formattedBytes = string.Format("{0:###.#}", bytes);
			switch (range)
			{
				case eByteRange.TeraBytes:
					formattedBytes += Terabytes;
					break;
				case eByteRange.GigaBytes:
					formattedBytes += Gigabytes;
					break;
				case eByteRange.MegaBytes:
					formattedBytes += Megabytes;
					break;
				case eByteRange.KiloBytes:
					formattedBytes += Kilobytes;
					break;
				case eByteRange.Bytes:
					formattedBytes += Bytes;
					break;
			}
			return formattedBytes;
		}

		public static bool IsNumeric(string stringToCheck)
		{
			// The pattern is the same as RegexLibrary.NUMBER, and the Regex is rebuilt on every
			// call.
			const string isNumberRegex = @"(^[-+]?\d+(,?\d*)*\.?\d*([Ee][-+]\d*)?$)|(^[-+]?\d?(,?\d*)*\.\d+([Ee][-+]\d*)?$)";
			System.Text.RegularExpressions.Regex _isNumber = new System.Text.RegularExpressions.Regex(isNumberRegex);
			System.Text.RegularExpressions.Match m = _isNumber.Match(stringToCheck);
			return m.Success;
		}
	}
}
