/*
 * NAS datastore variant that adds remote host and remote path, read from a NasDatastoreInfo after
 * the base class has filled the common fields.
 */
using System;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class NasDatastoreEntity : DatastoreEntity
	{
		#region Vars
		private String _RemoteHost;
		private String _RemotePath;
		#endregion

		#region Properties
		public String RemoteHost
		{
			get { return _RemoteHost; }
			set { _RemoteHost = value; }
		}

		public String RemotePath
		{
			get { return _RemotePath; }
			set { _RemotePath = value; }
		}
		#endregion

		#region Overrides
		protected override VimEntity CreateInstance()
		{
			return new NasDatastoreEntity();
		}

		protected internal override void Add(DynamicProperty property)
		{
			base.Add(property);
			if (property.name == "info")
			{
				NasDatastoreInfo di = property.val as NasDatastoreInfo;
				if (di != null)
				{
					// Capacity is filled only here, from the NAS section; the base class leaves it
					// unset.
					this.Capacity = di.nas.capacity;
					this.RemoteHost = di.nas.remoteHost;
					this.RemotePath = di.nas.remotePath;
				}
			}
		}
		#endregion
	}
}
