// Stands in for the Composite UI Application Block (CAB): commands, their invokers and [CommandHandler] methods.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
	public enum CommandStatus
	{
		Enabled,
		Disabled,
		Unavailable
	}

	/// <summary>The method (object sender, EventArgs e) handles the named command of the work item it is added to.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandHandlerAttribute : Attribute
	{
		private readonly string commandName;

		public CommandHandlerAttribute(string commandName)
		{
			this.commandName = commandName;
		}

		public string CommandName
		{
			get { return commandName; }
		}
	}

	/// <summary>Ties one invoker (an object and one of its events) to a command, and shows the command's status on it.</summary>
	public class CommandAdapter
	{
		private readonly object invoker;
		private readonly EventInfo eventInfo;
		private readonly Delegate handler;
		private readonly Command command;

		internal CommandAdapter(Command command, object invoker, string eventName)
		{
			this.command = command;
			this.invoker = invoker;
			eventInfo = invoker.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (eventInfo == null)
				throw new ArgumentException("The invoker has no event " + eventName + ".");
			handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(CommandAdapter).GetMethod("OnInvoked", BindingFlags.Instance | BindingFlags.Public));
			eventInfo.GetAddMethod(true).Invoke(invoker, new object[] { handler });
			ShowStatus();
		}

		public object Invoker
		{
			get { return invoker; }
		}

		public string EventName
		{
			get { return eventInfo.Name; }
		}

		public void OnInvoked(object sender, object e)
		{
			command.Execute();
		}

		internal void Unbind()
		{
			eventInfo.GetRemoveMethod(true).Invoke(invoker, new object[] { handler });
		}

		/// <summary>Sets the invoker's Enabled and Visible (where it has them) from the command's status.</summary>
		internal void ShowStatus()
		{
			SetFlag("Enabled", command.Status == CommandStatus.Enabled);
			SetFlag("Visible", command.Status != CommandStatus.Unavailable);
		}

		private void SetFlag(string name, bool value)
		{
			PropertyInfo property = invoker.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public, null, typeof(bool), Type.EmptyTypes, null);
			if (property != null && property.CanWrite && property.CanRead && (bool)property.GetValue(invoker, null) != value)
				property.SetValue(invoker, value, null);
		}
	}

	public class Command
	{
		private readonly string name;
		private CommandStatus status = CommandStatus.Enabled;
		private readonly List<CommandAdapter> adapters = new List<CommandAdapter>();

		public Command()
		{
		}

		public Command(string name)
		{
			this.name = name;
		}

		/// <summary>The handlers ([CommandHandler] methods) run on Execute.</summary>
		public event EventHandler ExecuteAction;

		public event EventHandler Changed;

		public string Name
		{
			get { return name; }
		}

		public CommandStatus Status
		{
			get { return status; }
			set
			{
				if (status == value)
					return;
				status = value;
				foreach (CommandAdapter adapter in adapters.ToArray())
					adapter.ShowStatus();
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		public IList<CommandAdapter> Adapters
		{
			get { return adapters.AsReadOnly(); }
		}

		public void Execute()
		{
			if (status != CommandStatus.Enabled)
				return;
			if (ExecuteAction != null)
				ExecuteAction(this, EventArgs.Empty);
		}

		public void AddInvoker(object invoker, string eventName)
		{
			adapters.Add(new CommandAdapter(this, invoker, eventName));
		}

		public void RemoveInvoker(object invoker, string eventName)
		{
			foreach (CommandAdapter adapter in adapters.ToArray())
			{
				if (ReferenceEquals(adapter.Invoker, invoker) && adapter.EventName == eventName)
				{
					adapter.Unbind();
					adapters.Remove(adapter);
				}
			}
		}
	}

	/// <summary>Wires an object's [CommandHandler] methods to the commands of its work item.</summary>
	internal static class CommandInspector
	{
		private sealed class Binding
		{
			public object Item;
			public Command Command;
			public EventHandler Handler;
		}

		private static readonly List<Binding> bindings = new List<Binding>();

		public static void Register(WorkItem workItem, object item)
		{
			foreach (MethodInfo method in Builder.Methods(item.GetType()))
			{
				foreach (CommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
				{
					Binding binding = new Binding();
					binding.Item = item;
					binding.Command = workItem.Commands[attribute.CommandName];
					binding.Handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method);
					binding.Command.ExecuteAction += binding.Handler;
					lock (bindings)
						bindings.Add(binding);
				}
			}
		}

		public static void Unregister(WorkItem workItem, object item)
		{
			lock (bindings)
			{
				foreach (Binding binding in bindings.ToArray())
				{
					if (ReferenceEquals(binding.Item, item))
					{
						binding.Command.ExecuteAction -= binding.Handler;
						bindings.Remove(binding);
					}
				}
			}
		}
	}
}
