/*
 * Event arguments that carry a list of lock descriptors, kept exactly as passed to the constructor
 * and replaceable through the setter.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks
{
	[Serializable]
	public class DynamicLockDescriptorArgs : EventArgs
	{
		public DynamicLockDescriptorArgs(List<ILockDescriptor> locks)
		{
			Descriptors = locks;
		}

		public List<ILockDescriptor> Descriptors { get; set; }
	}
}
