/*
 * Declares uploads to a remote path from a stream, a text reader or a string, with an optional
 * append flag.
 */
using System;
using System.IO;


namespace Zalvitec.Shell.Interfaces
{
	public interface ISFTPAdapter : IDisposable
	{
		void Upload(Stream source, string remotePath);
		void Upload(Stream source, string remotePath, bool append);

		void Upload(TextReader reader, string remotePath, bool append);

		void Upload(string text, string remotePath, bool append);
	}
}
