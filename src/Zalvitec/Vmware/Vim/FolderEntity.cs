/*
 * Describes folders for property-collector queries: a folder exposes name, parent and childEntity.
 * Its QuerySpecs walks childEntity down into folders, datacenters, compute resources and clusters.
 * GetTraversals gathers the selection specs of all four child kinds under one childEntity
 * traversal, so that single step can continue into any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class FolderEntity : VimEntity
	{
		protected override VimEntity CreateInstance()
		{
			return new FolderEntity();
		}

		public class QuerySpecs : VimEntityQuerySpecs
		{
			public override String Type { get { return "Folder"; } }

			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				return new VimEntityQuerySpecs[] { 
					new FolderEntity.QuerySpecs(), 
					new DatacenterEntity.QuerySpecs(),
					new ComputeResourceEntity.QuerySpecs(),
					new ClusterComputeResourceEntity.QuerySpecs()
				};
			}

			public override SelectionSpec[] GetTraversals()
			{
				ArrayList selSpecList = new ArrayList();
				// The folder's own selection is included, so nested folders are followed along the
				// same childEntity path.
				selSpecList.AddRange(new FolderEntity.QuerySpecs().GetSelections());
				selSpecList.AddRange(new DatacenterEntity.QuerySpecs().GetSelections());
				selSpecList.AddRange(new ComputeResourceEntity.QuerySpecs().GetSelections());
				selSpecList.AddRange(new ClusterComputeResourceEntity.QuerySpecs().GetSelections());
				return new TraversalSpec[] { 
					CreateTraversalSpec(
						"childEntity",
						(SelectionSpec[])selSpecList.ToArray(typeof(SelectionSpec))
                )};
			}

			public override SelectionSpec[] GetSelections()
			{
				return new SelectionSpec[] { CreateSelectionSpec("childEntity") };
			}

			public override String[] GetPropertyNames()
			{
				return new String[] { "name", "parent", "childEntity" };
			}
		}
	}
}
