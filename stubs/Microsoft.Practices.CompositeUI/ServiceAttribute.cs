// Stands in for the Composite UI Application Block (CAB): the [Service] attribute. It marks a class as a service;
// this client registers its services itself (ShellForm.AddServices, the modules' AddServices), so nothing scans for it.
using System;

namespace Microsoft.Practices.CompositeUI
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ServiceAttribute : Attribute
	{
		public ServiceAttribute()
		{
		}

		public ServiceAttribute(Type registerAs)
		{
			RegisterAs = registerAs;
		}

		public Type RegisterAs { get; private set; }

		public bool AddOnDemand { get; set; }
	}
}
