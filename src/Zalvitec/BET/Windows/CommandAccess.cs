 /*
  * Builds and interprets one run of the access.exe repository tool for a single file path. Either
  * constructor validates its inputs and fixes FilePath. RetrieveArguments escapes FilePath as the
  * only argument, and SuccessfulResult looks for it in the tool's output. Parse may be called with
  * successive chunks of output and keeps its verdict in a field: a fatal chunk always replaces the
  * verdict with a translated error, while a success verdict is set only once.
  */
 using System;
 using Zalvitec.BET.ReturnTypes;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.Exceptions;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	public class CommandAccess : RepositoryCommand
	{
		private const char SingleQuote = '\'';
		private const char DoubleQuote = '\"';
		private const char ForwardSlash = '/';
		private const char BackSlash = '\\';

		/// <summary>
		/// Holds the verdict across Parse calls. It stays null, and Parse returns null, until some
		/// chunk is either fatal or successful.
		/// </summary>
		private AccessCommandResult result;


		public CommandAccess(string absoluteFilePath)
			: base(false, "access.exe")
		{
			if (absoluteFilePath == null)
			{
				throw new ArgumentNullException("absoluteFilePath");
			}
			if (absoluteFilePath == String.Empty)
			{
				throw new ArgumentBlankStringException("absoluteFilePath");
			}

			FilePath = absoluteFilePath;
		}
		public CommandAccess(string baseDirectory, string relativeFilePath)
			: base(false, "access.exe")
		{
			if (baseDirectory == null)
			{
				throw new ArgumentNullException("baseDirectory");
			}
			if (baseDirectory == String.Empty)
			{
				throw new ArgumentBlankStringException("baseDirectory");
			}
			if (relativeFilePath == null)
			{
				throw new ArgumentNullException("relativeFilePath");
			}
			if (relativeFilePath == String.Empty)
			{
				throw new ArgumentBlankStringException("relativeFilePath");
			}

			// Quote delimiters are stripped before slashes, so a quoted path such as "'C:/repo/'"
			// loses its quotes and then its trailing slash. The join then puts a single forward
			// slash between the parts: base "C:/repo/" and relative "/sub/f.dat" give
			// "C:/repo/sub/f.dat".
			baseDirectory = RemoveDelimiters(baseDirectory);
			baseDirectory = RemoveTrailingSlashes(baseDirectory);

			relativeFilePath = RemoveDelimiters(relativeFilePath);
			relativeFilePath = RemoveLeadingSlashes(relativeFilePath);

			FilePath = string.Concat(baseDirectory, ForwardSlash, relativeFilePath);
		}

		public string FilePath { get; private set; }

		public override string RetrieveArguments(IShellEscaper escaper)
		{
			return escaper.Escape(FilePath);
		}

        public override object Parse(string output)
		{
			// A fatal chunk wins even after an earlier success, so callers see the last fatal
			// error.
			if (ErrorHandlerBase.IsFatal(output))
			{
				string error = BackEndToolsErrorHandler.Get().TranslateToError(output);
				result = new AccessCommandResult(error);
			}
			else if (result == null && SuccessfulResult(output))
			{
				result = new AccessCommandResult(true);
			}

			return result;
		}

		/// <summary>
		/// Success needs output that begins with "OK" and contains the exact FilePath built by the
		/// constructor.
		/// </summary>
		private bool SuccessfulResult(string output)
		{
			return !String.IsNullOrEmpty(output) && output.StartsWith("OK") & output.Contains(FilePath);
		}

		/// <summary>
		/// Single quotes are handled before double quotes, and each is stripped from both ends in
		/// that order.
		/// </summary>
		internal static string RemoveDelimiters(string input)
		{
			input = input.RemoveLeadingChar(SingleQuote).RemoveTrailingChar(SingleQuote);
			input = input.RemoveLeadingChar(DoubleQuote).RemoveTrailingChar(DoubleQuote);

			return input;
		}

		internal static string RemoveLeadingSlashes(string input)
		{
			input = input.RemoveLeadingChar(ForwardSlash);
			input = input.RemoveLeadingChar(BackSlash);

			return input;
		}

		internal static string RemoveTrailingSlashes(string input)
		{
			input = input.RemoveTrailingChar(ForwardSlash);
			input = input.RemoveTrailingChar(BackSlash);

			return input;
		}


	}
}
