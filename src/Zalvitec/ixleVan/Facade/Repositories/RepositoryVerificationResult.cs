/*
 * Holds the outcome of checking a repository: a status, a repository that would be overwritten,
 * and the save points already found there.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class RepositoryVerificationResult {
		private RepositoryDTO repositoryToOverwrite;
		private RepositoryStatusTypes status;

		public RepositoryStatusTypes Status {
			get { return status; }
			set { status = value; }
		}

		public RepositoryDTO RepositoryToOverwrite {
			get { return repositoryToOverwrite; }
			set { repositoryToOverwrite = value; }
		}

		public List<SavePointDTO> ExistingSavePoints {
			get { return existingVMList; }
			set { existingVMList = value; }
		}

		/// <summary>
		/// The list starts empty rather than null, but the setter can still assign null.
		/// </summary>
		private List<SavePointDTO> existingVMList = new List<SavePointDTO>();
	}
}
