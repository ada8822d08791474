// Stands in for ObjectBuilder (used by the Composite UI Application Block, CAB): the injection attributes.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>The constructor to use when the object is created by a work item.</summary>
	[AttributeUsage(AttributeTargets.Constructor)]
	public sealed class InjectionConstructorAttribute : Attribute
	{
	}

	/// <summary>A method called (its parameters injected) when the object is built up.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class InjectionMethodAttribute : Attribute
	{
	}

	/// <summary>The parameter or property gets a new object, created in and added to the work item.</summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
	public sealed class CreateNewAttribute : Attribute
	{
	}

	/// <summary>The parameter or property gets the item with the given id from the work item (or its parents).</summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
	public sealed class ComponentDependencyAttribute : Attribute
	{
		private readonly string id;
		private bool required = true;

		public ComponentDependencyAttribute(string id)
		{
			this.id = id;
		}

		public string ID
		{
			get { return id; }
		}

		public Type Type { get; set; }

		public bool CreateIfNotFound { get; set; }

		public bool Required
		{
			get { return required; }
			set { required = value; }
		}
	}

	/// <summary>Objects told when they have been built up in, and when they are torn down from, a work item.</summary>
	public interface IBuilderAware
	{
		void OnBuiltUp(string id);
		void OnTearingDown();
	}
}

namespace Microsoft.Practices.ObjectBuilder.Strategies
{
	/// <summary>The namespace of ObjectBuilder's build strategies (imported by callers; the builder here is reflection-based).</summary>
	internal static class StrategiesNamespace
	{
	}
}
