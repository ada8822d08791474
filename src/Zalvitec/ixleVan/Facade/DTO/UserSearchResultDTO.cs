/*
 * Immutable user search result. The constructor sets the id and both shell-access flags, and
 * private setters keep them fixed afterwards.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable]
	public sealed class UserSearchResultDTO
	{
		public UserSearchResultDTO(int id, bool hasShellAccess, bool shellAccessSpecified)
		{
			Id = id;
			HasShellAccess = hasShellAccess;
			ShellAccessSpecified = shellAccessSpecified;
		}

		public int Id { get; private set; }
		public bool HasShellAccess { get; private set; }
		public bool ShellAccessSpecified { get; private set; }
	}
}
