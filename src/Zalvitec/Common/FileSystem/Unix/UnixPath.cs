/*
 * Static helpers for slash-separated Unix paths: splitting, joining, stripping quotes and
 * backslashes, and preparing a path for the shell.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Zalvitec.Common.FileSystem.Unix
{
	public class UnixPath
	{
		private UnixPath()
		{
		}

		private static readonly char[] Trimable = new char[] { '/' };

		public static string GetDirectoryName(string path)
		{
			path = Trim(path);
			int i = path.LastIndexOf('/');
			if (i != -1)
				return path.Substring(0, i);
			return string.Empty;
		}

		public static string GetFileName(string path)
		{
			path = Trim(path);
			int i = path.LastIndexOf('/');
			if (i != -1)
				return path.Substring(i + 1);
			return path;
		}

		private static string Trim(string path)
		{
			// Removes leading whitespace and trailing slashes, so "/" becomes empty and
			// "/usr/bin/" becomes "/usr/bin".
			return path.TrimStart().TrimEnd(Trimable);
		}

		public static string Combine(string directory, string fileName)
		{
			StringBuilder sb = new StringBuilder(Trim(directory));
			sb.Append("/");
			sb.Append(fileName);
			return sb.ToString();
		}

		public static string Clean(string path)
		{
			// Removes a leading or trailing double quote, escaped or not, and every backslash; for
			// example, the text "a\ b" with its quotes becomes a b.
			return Regex.Replace(path, @"(^\\""|^""|\\""$|""$|\\)", string.Empty, RegexOptions.Compiled);
		}

		public static string Prepare(string path, IShellEscaper escaper)
		{
			return escaper.Escape(Clean(path));
		}

		public static bool IsAbsolutePath(string path)
		{
			return path.Trim().StartsWith("/");
		}

		public static string GetTempPath()
		{
			// Only builds a name made of /tmp/ followed by a new GUID; nothing is created on disk.
			return Combine("/tmp", Guid.NewGuid().ToString());
		}
	}
}
