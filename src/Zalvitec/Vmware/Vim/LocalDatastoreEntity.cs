/*
 * Local datastore variant. After the base class has read the common info fields, it also keeps the
 * local path from a LocalDatastoreInfo value.
 */
using System;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	internal class LocalDatastoreEntity : DatastoreEntity
	{
		#region Vars
		private String _LocalDatastorePath;
		#endregion

		#region Properties
		public String LocalDatastorePath
		{
			get { return _LocalDatastorePath; }
			set { _LocalDatastorePath = value; }
		}
		#endregion

		#region Overrides
		protected override VimEntity CreateInstance()
		{
			return new LocalDatastoreEntity();
		}

		protected internal override void Add(DynamicProperty property)
		{
			base.Add(property);
			// Info of any other type is ignored, leaving LocalDatastorePath null.
			if (property.name == "info")
			{
				LocalDatastoreInfo di = property.val as LocalDatastoreInfo;
				if (di != null)
				{
					this.LocalDatastorePath = di.path;
				}
			}
		}
		#endregion
	}
}
