/*
 * Collects shared regular expressions, both as pattern strings and as ready-made Regex objects.
 * They cover UUIDs, host names, IP addresses, numbers, storage paths, user names, UNC paths,
 * e-mail addresses, bucket names and password arguments. PasswordMask is built from PasswordGroup
 * during static initialization.
 */
using System;
using System.Text.RegularExpressions;

namespace Zalvitec.Common.Utilities
{
	public class RegexLibrary
	{
		/// <summary>
		/// Static initializers run in textual order, so this field must stay above PasswordMask,
		/// which formats it into its group names.
		/// </summary>
		public static string PasswordGroup = @"password";

		//Master<^>(SID)
		public static Regex Uuid88412 = new Regex(@"([a-fA-F0-9]{8}-[a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12})", RegexOptions.IgnoreCase);

		//Instance Entries
		public static Regex Uuid844412 = new Regex(@"([a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12})", RegexOptions.IgnoreCase);

		/// <summary>
		/// These pattern strings match the Uuid88412 and Uuid844412 fields. None of them is
		/// anchored, so each finds a UUID inside longer text.
		/// </summary>
		public const string UUID_88412 = @"([a-fA-F0-9]{8}-[a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12})";
		public const string UUID_844412 = @"([a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12})";
		public const string UUID_PART_88 = @"([a-fA-F0-9]{8}-[a-fA-F0-9]{8})";

		//Fully Qualified Domain Name
		public const string FQDN_ADDRESS = @"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)";

		public static Regex UuidPart88 = new Regex(@"([a-fA-F0-9]{8}-[a-fA-F0-9]{8})", RegexOptions.IgnoreCase);

		/// <summary>
		/// Needs at least one label ending in a dot and a final label of two or more letters or
		/// digits, so "host.example" matches and "host" does not.
		/// </summary>
		public static Regex FqdnAddress = new Regex(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)"
			, RegexOptions.IgnoreCase);

		/// <summary>
		/// Each of the four dotted parts must be a number from 0 through 255.
		/// </summary>
		public const string IP_ADDRESS = @"\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b";

		public const string NUMBER = @"(^[-+]?\d+(,?\d*)*\.?\d*([Ee][-+]\d*)?$)|(^[-+]?\d?(,?\d*)*\.\d+([Ee][-+]\d*)?$)";

		public const string VMDK_PATH = @"(?<drive>[a-zA-Z]*):(?<baseDirectory>/vmfs/volumes/)(?<datastore>.*)/(?<vm>.*)/(?<file>.*)";

		/// <summary>
		/// The groups are greedy: "/vmfs/volumes/ds1/vm1/sub/disk.vmdk" gives datastore "ds1/vm1",
		/// vm "sub" and file "disk.vmdk".
		/// </summary>
		public const string VMDK_PLAIN_PATH = @"(?<baseDirectory>/vmfs/volumes/)(?<datastore>.*)/(?<vm>.*)/(?<file>.*)";

		//Regex to parse windows path
		public const string WINDOWS_FULL_PATH = @"(?<drive>[a-zA-Z])*[:\\]*(?<folder>[|\.\\]*[^/:*?""<>|\r\n]*\\)?(?<file>[^\\/:*?""<>|\r\n]*)";

		public static Regex IpAddress = new Regex(IP_ADDRESS, RegexOptions.IgnoreCase);

		public static Regex Number = new Regex(NUMBER, RegexOptions.IgnoreCase);

		public static Regex VMDKPath = new Regex(@"(?<drive>[a-zA-Z]*):(?<baseDirectory>/vmfs/volumes/)(?<datastore>.*)/(?<vm>.*)/(?<file>.*)"
			, RegexOptions.IgnoreCase);

		public static Regex VMDKPlainPath = new Regex(@"(?<baseDirectory>/vmfs/volumes/)(?<datastore>.*)/(?<vm>.*)/(?<file>.*)"
			, RegexOptions.IgnoreCase);

		//Regex to parse windows path.  Also takes plain path without volume specified.
		public static Regex WindowsFullPath = new Regex(WINDOWS_FULL_PATH, RegexOptions.IgnoreCase);

		/// <summary>
		/// Domain user name matching
		/// <para>Matches: DOMAIN\User, user, User@Domain</para>
		/// </summary>
		public static Regex DomainUsername = new Regex(DOMAIN_USERNAME, RegexOptions.IgnoreCase);

		public static Regex UncUsername = new Regex(UNC_PATH, RegexOptions.IgnoreCase);

		public static Regex Email = new Regex(EMAIL_REGEX_VALIDATOR, RegexOptions.IgnoreCase);

		public static Regex AmazonS3BucketName = new Regex(AMAZON_S3_BUCKET_NAME, RegexOptions.IgnoreCase);

		/// <summary>
		/// Matches a whole line starting with "ssh-password " in any case. It also matches a " -P "
		/// flag, or "-password" or "_password" in any case followed by spaces or "=". The value may
		/// be single-quoted, double-quoted with backslash escapes, or a bare word, and only the
		/// value goes into the password group.
		/// </summary>
		public static Regex PasswordMask = new Regex(
									String.Format(
										@"(?:^(?i)ssh-password(?-i) (?<{0}>.+)$)|" +
										@"(?:(?:(?:\s+-P\s+)|(?:[-_](?i)password(?-i)(?:\s+|=)))(?:" +
											@"'(?<{0}>(?:[^'\\]|\\.)+)'|" +
											@"""(?<{0}>(?:[^""\\]|\\.)+)""|" +
											@"(?<{0}>(?:[^\s\\]|\\.)+)))",
										PasswordGroup
									),
									RegexOptions.Multiline
								);
		public const string DOMAIN_USERNAME = @"\b(^\S+\\?\S+$)|(^\S+$)|(\s+)\b";

		/// <summary>
		/// Requires two backslashes, a server name of word characters or dashes, and a share, then
		/// optional further folders and an optional trailing backslash.
		/// </summary>
		public const string UNC_PATH = @"(^(\\\\[\w-]+\\[^\\/:*?<>|""]+)((?:\\[^\\/:*?<>|""]+)*\\?)$)";

		public const string EMAIL_REGEX_VALIDATOR = @"^(?<userName>(?:(?:(?<!^)\.)?[a-zA-Z0-9_\+-])+)@(?<domain>(?:(?:(?<!@)\.)?[a-zA-Z0-9-])+\.(?:[a-zA-Z]{2,6}))$";

		/// <summary>
		/// Total length is 3 to 255 characters, and the name must start with a letter or digit.
		/// </summary>
		public const string AMAZON_S3_BUCKET_NAME = @"^[0-9a-zA-Z]{1}[0-9a-zA-Z._-]{2,254}$";

		/// <summary>
		/// This is the same text used to build PasswordMask, with {0} left open for the group name.
		/// </summary>
		public const string PASSWORD_MASK =
										@"(?:^(?i)ssh-password(?-i) (?<{0}>.+)$)|" +
										@"(?:(?:(?:\s+-P\s+)|(?:[-_](?i)password(?-i)(?:\s+|=)))(?:" +
											@"'(?<{0}>(?:[^'\\]|\\.)+)'|" +
											@"""(?<{0}>(?:[^""\\]|\\.)+)""|" +
											@"(?<{0}>(?:[^\s\\]|\\.)+)))";
	}
}
