/*
 * Packs files into length-prefixed records and unpacks a gzip-compressed stream of such records
 * back into files under a target directory. SeriliazeFile turns one file into a record: a 4-byte
 * path length, the ASCII relative path, a 4-byte content length, then the content. Both lengths
 * are written by BitConverter in the machine's byte order. Deserialize reads records in that same
 * layout through GetRelativeFilePathFromStream and GetContentFromStream, checks each target with
 * IsInsideDirectory, and writes it with WriteContentToFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;
using System.IO.Compression;

namespace Zalvitec.Shell.DependencyManagement
{
	[Serializable]
	public class ZipPackage : Package
	{
		public ZipPackage(Assembly assembly, string embeddedFileName, string embeddedMetadataFileName)
			:base(assembly, embeddedFileName, embeddedMetadataFileName)
		{
		}

		public static byte[] SeriliazeFile(FileInfo file, string baseDirectory)
		{
			using (MemoryStream result = new MemoryStream())
			{
				// The base directory text is removed and leading backslashes stripped, so base
				// C:\pkg and file C:\pkg\bin\a.dll give the stored path bin\a.dll.
				string relativeFilePath = file.FullName.Replace(baseDirectory, String.Empty);
				while (relativeFilePath[0] == '\\')
					relativeFilePath = relativeFilePath.Substring(1);
				ASCIIEncoding ascii = new ASCIIEncoding();
				byte[] relativeFilePathBytes = ascii.GetBytes(relativeFilePath);
				byte[] relativeFilePathByteLength = BitConverter.GetBytes(relativeFilePathBytes.Length);
				result.Write(relativeFilePathByteLength, 0, relativeFilePathByteLength.Length);
				result.Write(relativeFilePathBytes, 0, relativeFilePathBytes.Length);

				byte[] fileContents;
				using (FileStream fstream = file.OpenRead())
				{
					// Convert.ToInt32 throws for files longer than Int32.MaxValue bytes, since the
					// whole file goes into one array.
					fileContents = new byte[Convert.ToInt32(fstream.Length)];
					fstream.Read(fileContents, 0, fileContents.Length);
					fstream.Close();
				}
				byte[] fileContentLength = BitConverter.GetBytes(fileContents.Length);
				result.Write(fileContentLength, 0, fileContentLength.Length);
				result.Write(fileContents, 0, fileContents.Length);

				return result.ToArray();
			}
		}

		public static void Deserialize(Stream inputStream, string baseDirectory)
		{
			using (GZipStream gzipStream = new GZipStream(inputStream, CompressionMode.Decompress))
			{

				while (true) // the end is the empty entry: the compressed stream is read ahead, so its Position says nothing
				{
					string relativePath = GetRelativeFilePathFromStream(gzipStream);
					if (string.IsNullOrEmpty(relativePath))
						break;

					// Stored paths use backslashes, which become the local separator here;
					// FileInfo resolves any .. segments, so the full path can be checked on the
					// next line.
					FileInfo outputFile = new FileInfo(Path.Combine(baseDirectory, relativePath.Replace('\\', Path.DirectorySeparatorChar)));
					if (!IsInsideDirectory(outputFile.FullName, baseDirectory))
						throw new InvalidDataException(String.Format("Package entry '{0}' resolves outside of the target directory.", relativePath));
					outputFile.Directory.Create();
					byte[] contentBytes = GetContentFromStream(gzipStream);
					WriteContentToFile(outputFile, contentBytes);
				}
			}
		}

		/// <summary>
		/// The base path gets a trailing separator before the prefix test, so a base C:\out does
		/// not accept C:\output\x; case is ignored, and an empty base means the current directory.
		/// </summary>
		private static bool IsInsideDirectory(string fullPath, string baseDirectory)
		{
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				basePath += Path.DirectorySeparatorChar;
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		private static string GetRelativeFilePathFromStream(Stream inputStream)
		{
			byte[] relativeFilePathLengthBytes = new byte[4];
			ReadFully(inputStream, relativeFilePathLengthBytes);
			// A zero length, which is also what ReadFully leaves at end of stream, yields an empty
			// string and so ends the loop in Deserialize.
			int relativeFilePathLength = BitConverter.ToInt32(relativeFilePathLengthBytes, 0);
			byte[] relativeFilePathBytes = new byte[relativeFilePathLength];
			ReadFully(inputStream, relativeFilePathBytes);
			ASCIIEncoding ascii = new ASCIIEncoding();
			return ascii.GetString(relativeFilePathBytes);
		}

		private static byte[] GetContentFromStream(Stream inputStream)
		{
			byte[] contentLengthBytes = new byte[4];
			ReadFully(inputStream, contentLengthBytes);
			int contentLength = BitConverter.ToInt32(contentLengthBytes, 0);
			byte[] content = new byte[contentLength];
			ReadFully(inputStream, content);
			return content;
		}

		/// <summary>
		/// Read may return fewer bytes than asked, so it loops; at end of stream it stops early and
		/// leaves the rest of the buffer untouched, all zeros for a new array.
		/// </summary>
		private static void ReadFully(Stream inputStream, byte[] buffer)
		{
			int offset = 0;
			while (offset < buffer.Length)
			{
				int read = inputStream.Read(buffer, offset, buffer.Length - offset);
				if (read <= 0)
					break;
				offset += read;
			}
		}

		private static void WriteContentToFile(FileInfo outputFile, byte[] contentBytes)
		{
			using (FileStream outputFileStream = outputFile.Create())
			{
				outputFileStream.Write(contentBytes, 0, contentBytes.Length);
				outputFileStream.Close();
			}
		}

		private static void CreateDirectoryPathForFile(FileInfo file)
		{
			string path = file.FullName;
			List<string> directories = new List<string>(path.Split('\\'));

			string root = String.Empty;

			bool isUnc = false;
			Uri uri;
			if (Uri.TryCreate(path, UriKind.Absolute, out uri))
				isUnc = uri.IsUnc;

			if (isUnc)
			{
				while (directories.Count > 0)
				{
					if (directories[0].Length > 0)
					{
						root = @"\\" + directories[0];
						directories.RemoveAt(0);
						break;
					}
					else
						directories.RemoveAt(0);
				}

				if (directories.Count > 0 && directories[0].EndsWith("$"))
				{
					root = Path.Combine(root, directories[0]);
					directories.RemoveAt(0);
				}
			}
			else
			{
				root = directories[0] + "\\";
				directories.RemoveAt(0);
			}

			directories.RemoveAt(directories.Count - 1); //Get rid of file name

			while (directories.Count > 0)
			{
				root = Path.Combine(root, directories[0]);
				if (!Directory.Exists(root))
					Directory.CreateDirectory(root);
				directories.RemoveAt(0);
			}
		}
	}
}
