/*
 * Immutable record for one found file or folder, with every value fixed by the constructor.
 */
using System;

namespace Zalvitec.CatalogManager.Consumable.Results
{
	public class SearchResultItem
	{			
		/// <summary>
		/// The last four parameters are all strings, so passing repository, machine, name and path
		/// in the wrong order still compiles and silently mislabels the item.
		/// </summary>
		public SearchResultItem(Guid catalogId, bool isDir, long dataSize, System.DateTime lastWriteTime, string repositoryName, string machineName, string fileFolderName, string fileFolderPath) 
		{
			this.CatalogID = catalogId;
			this.IsDir = isDir;
			this.DataSize = dataSize;
			this.LastWriteTime = lastWriteTime;
			this.RepositoryName = repositoryName;
			this.MachineName = machineName;
			this.FileFolderName = fileFolderName;
			this.FileFolderPath = fileFolderPath;
		}

		/// <summary>
		/// The private setters mean no code outside this class can change an item after it is
		/// built.
		/// </summary>
		public Guid CatalogID { get; private set; }

		public bool IsDir { get; private set; }

		public long DataSize { get; private set; }

		public System.DateTime LastWriteTime { get; private set; }

		public string RepositoryName { get; private set; }

		public string MachineName { get; private set; }

		public string FileFolderName { get; private set; }

		public string FileFolderPath { get; private set; }
	}
}
