// Stands in for the Composite UI Application Block (CAB): [ServiceDependency], [State], [StateChanged] and the
// reflection-based builder that creates objects and injects them when they are added to a work item.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>The parameter or property gets a service of the work item (or of its parents).</summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
	public sealed class ServiceDependencyAttribute : Attribute
	{
		private bool required = true;

		public Type Type { get; set; }

		public bool Required
		{
			get { return required; }
			set { required = value; }
		}
	}

	/// <summary>The property gets the work item's state value with the given key.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
	public sealed class StateAttribute : Attribute
	{
		private readonly string stateKey;

		public StateAttribute(string stateKey)
		{
			this.stateKey = stateKey;
		}

		public string StateKey
		{
			get { return stateKey; }
		}
	}

	/// <summary>The method is called when the work item's state value with the given key changes.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class StateChangedAttribute : Attribute
	{
		private readonly string key;
		private readonly ThreadOption thread;

		public StateChangedAttribute(string key) : this(key, ThreadOption.Publisher)
		{
		}

		public StateChangedAttribute(string key, ThreadOption thread)
		{
			this.key = key;
			this.thread = thread;
		}

		public string Key
		{
			get { return key; }
		}

		public ThreadOption Thread
		{
			get { return thread; }
		}
	}

	public class ServiceMissingException : Exception
	{
		public ServiceMissingException(Type serviceType, object requester)
			: base(String.Format("The service {0} needed by {1} is not registered.", serviceType, requester))
		{
		}
	}

	public class DependencyMissingException : Exception
	{
		public DependencyMissingException(string message) : base(message)
		{
		}
	}

	/// <summary>Creates objects and injects their dependencies by reflection, then wires their events, commands and state handlers.</summary>
	internal static class Builder
	{
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Create(WorkItem workItem, Type type)
		{
			if (type.IsAbstract || type.IsInterface)
				throw new ArgumentException("Cannot create an instance of " + type + ".");
			ConstructorInfo chosen = null;
			ConstructorInfo[] ctors = type.GetConstructors();
			foreach (ConstructorInfo ctor in ctors)
			{
				if (ctor.IsDefined(typeof(InjectionConstructorAttribute), false))
				{
					chosen = ctor;
					break;
				}
			}
			if (chosen == null)
				chosen = type.GetConstructor(Type.EmptyTypes);
			if (chosen == null && ctors.Length > 0)
				chosen = ctors[0];
			if (chosen == null)
				return Activator.CreateInstance(type, true);
			return chosen.Invoke(ResolveParameters(workItem, chosen.GetParameters(), type));
		}

		/// <summary>Injects properties (public static ones too, as ObjectBuilder does) and methods, and wires publications, subscriptions, command handlers and state handlers.</summary>
		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> builtUp = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();

		public static void BuildUp(WorkItem workItem, object item, string id)
		{
			lock (builtUp)
			{
				object seen;
				if (builtUp.TryGetValue(item, out seen))
					return;
				builtUp.Add(item, workItem);
			}
			Type type = item.GetType();
			PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			foreach (PropertyInfo property in properties)
			{
				// a property hidden by a derived class's property of the same name ('new') is not injected: the derived one is
				if (properties.Any(p => p.Name == property.Name && p.DeclaringType.IsSubclassOf(property.DeclaringType)))
					continue;
				if (!property.CanWrite || property.GetIndexParameters().Length > 0 || property.GetSetMethod() == null)
					continue;
				object value;
				if (TryResolve(workItem, Attribute.GetCustomAttributes(property, true), property.PropertyType, type, false, out value))
					property.SetValue(item, value, null);
			}
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (method.IsDefined(typeof(InjectionMethodAttribute), true))
					method.Invoke(item, ResolveParameters(workItem, method.GetParameters(), type));
			}
			EventInspector.Register(workItem, item);
			CommandInspector.Register(workItem, item);
			workItem.State.RegisterHandlers(item);
			IBuilderAware aware = item as IBuilderAware;
			if (aware != null)
				aware.OnBuiltUp(id);
		}

		public static void TearDown(WorkItem workItem, object item)
		{
			lock (builtUp)
				builtUp.Remove(item);
			IBuilderAware aware = item as IBuilderAware;
			if (aware != null)
				aware.OnTearingDown();
			EventInspector.Unregister(workItem, item);
			CommandInspector.Unregister(workItem, item);
			workItem.State.UnregisterHandlers(item);
		}

		private static readonly Dictionary<Type, MethodInfo[]> methodCache = new Dictionary<Type, MethodInfo[]>();

		/// <summary>All instance methods of the type, its own and inherited (private ones too), each override once;
		/// the framework's own base classes (Control, Component ...) are not searched.</summary>
		public static MethodInfo[] Methods(Type type)
		{
			lock (methodCache)
			{
				MethodInfo[] cached;
				if (methodCache.TryGetValue(type, out cached))
					return cached;
			}
			List<MethodInfo> methods = new List<MethodInfo>();
			List<MethodInfo> bases = new List<MethodInfo>();
			for (Type t = type; t != null && !IsFrameworkType(t); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
				{
					MethodInfo baseDefinition = method.GetBaseDefinition();
					if (method.IsVirtual && bases.Contains(baseDefinition))
						continue;
					bases.Add(baseDefinition);
					methods.Add(method);
				}
			}
			MethodInfo[] result = methods.ToArray();
			lock (methodCache)
				methodCache[type] = result;
			return result;
		}

		private static bool IsFrameworkType(Type type)
		{
			Assembly assembly = type.Assembly;
			return assembly == typeof(object).Assembly || assembly == typeof(System.Windows.Forms.Control).Assembly
				|| assembly == typeof(System.ComponentModel.Component).Assembly;
		}

		private static object[] ResolveParameters(WorkItem workItem, ParameterInfo[] parameters, Type requester)
		{
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				object value;
				TryResolve(workItem, parameters[i].GetCustomAttributes(true), parameters[i].ParameterType, requester, true, out value);
				values[i] = value;
			}
			return values;
		}

		private static bool TryResolve(WorkItem workItem, object[] attributes, Type type, Type requester, bool unattributedByType, out object value)
		{
			value = null;
			foreach (object attribute in attributes)
			{
				ServiceDependencyAttribute service = attribute as ServiceDependencyAttribute;
				if (service != null)
				{
					value = ResolveService(workItem, service.Type ?? type, service.Required, requester);
					return true;
				}
				if (attribute is CreateNewAttribute)
				{
					value = workItem.Items.AddNew(type, null);
					return true;
				}
				ComponentDependencyAttribute component = attribute as ComponentDependencyAttribute;
				if (component != null)
				{
					Type wanted = component.Type ?? type;
					for (WorkItem w = workItem; w != null && value == null; w = w.Parent)
						value = w.Items.Get(component.ID);
					if (value != null && !wanted.IsInstanceOfType(value))
						value = null;
					if (value == null && component.CreateIfNotFound)
						value = workItem.Items.AddNew(wanted, component.ID);
					if (value == null && component.Required)
						throw new DependencyMissingException(String.Format("The item '{0}' needed by {1} is not in the work item.", component.ID, requester));
					return true;
				}
				StateAttribute state = attribute as StateAttribute;
				if (state != null)
				{
					value = workItem.State[state.StateKey];
					return true;
				}
			}
			if (!unattributedByType)
				return false;
			value = ResolveByType(workItem, type, requester);
			return true;
		}

		public static object ResolveService(WorkItem workItem, Type type, bool required, object requester)
		{
			object value;
			if (typeof(WorkItem).IsAssignableFrom(type))
				value = FindWorkItem(workItem, type);
			else
				value = workItem.Services.Get(type);
			if (value == null && required)
				throw new ServiceMissingException(type, requester);
			return value;
		}

		private static WorkItem FindWorkItem(WorkItem workItem, Type type)
		{
			for (WorkItem w = workItem; w != null; w = w.Parent)
			{
				if (type.IsInstanceOfType(w))
					return w;
			}
			return null;
		}

		/// <summary>An unattributed constructor or method parameter: the work item, a service, an item of that type, or else a new one.</summary>
		private static object ResolveByType(WorkItem workItem, Type type, Type requester)
		{
			if (typeof(WorkItem).IsAssignableFrom(type))
			{
				WorkItem found = FindWorkItem(workItem, type);
				if (found != null)
					return found;
			}
			object service = workItem.Services.Get(type);
			if (service != null)
				return service;
			for (WorkItem w = workItem; w != null; w = w.Parent)
			{
				foreach (object item in w.Items.FindByType(type))
					return item;
			}
			if (type.IsValueType)
				return Activator.CreateInstance(type);
			if (type.IsAbstract || type.IsInterface || type == typeof(string))
				throw new DependencyMissingException(String.Format("No {0} can be found for {1}.", type, requester));
			return workItem.Items.AddNew(type, null);
		}
	}
}
