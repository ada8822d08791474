/*
 * Represents a datacenter node that remembers its host and virtual machine folders as linked
 * folders are added. The nested query specs read name, parent, hostFolder and vmFolder, and
 * traverse both folder properties into folder specs.
 */
using System;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class DatacenterEntity : VimEntity
	{
		private FolderEntity _Host = null;
		private FolderEntity _Vm = null;

		protected internal override void Add(VimEntity vimEntity)
		{
			base.Add(vimEntity);

			FolderEntity folder = vimEntity as FolderEntity;
			if (folder != null) {
				// Folders are told apart by the end of their name: one ending in host becomes
				// Host, otherwise one ending in vm becomes Vm. A later match replaces an earlier
				// one.
				if (folder.Name.EndsWith("host") == true) {
					this._Host = folder;
				}
				else if (folder.Name.EndsWith("vm") == true) {
					this._Vm = folder;
				}
			}
		}

		#region Public Properties

		public FolderEntity Host
		{
			get { return this._Host; }
		}

		public FolderEntity Vm
		{
			get { return this._Vm; }
		}

		#endregion

		protected override VimEntity CreateInstance()
		{
			return new DatacenterEntity();
		}

		public class QuerySpecs : VimEntityQuerySpecs
		{
			public override string Type
			{
				get { return "Datacenter"; }
			}

			public override VimEntityQuerySpecs[] GetNextLevelDependents()
			{
				return new VimEntityQuerySpecs[] { new FolderEntity.QuerySpecs() };
			}

			public override SelectionSpec[] GetTraversals()
			{
				// Each traversal, e.g. Datacenter_vmFolder, shares its name with the matching spec
				// from GetSelections.
				return new TraversalSpec[] {
					this.CreateTraversalSpec("vmFolder", new FolderEntity.QuerySpecs().GetSelections()),
					this.CreateTraversalSpec("hostFolder", new FolderEntity.QuerySpecs().GetSelections())
                };
			}

			public override SelectionSpec[] GetSelections()
			{
                return new SelectionSpec[] { 
					this.CreateSelectionSpec("vmFolder"), 
					this.CreateSelectionSpec("hostFolder") 
				};
			}

			public override string[] GetPropertyNames()
			{
				return new string[] { 
					"name", 
					"parent", 
					"hostFolder", 
					"vmFolder" 
				};
			}
		}
	}
}
