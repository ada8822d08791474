// Stands in for the Composite UI Application Block (CAB): the event broker (topics, [EventPublication], [EventSubscription]).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
	/// <summary>Which subscribers a publication reaches, seen from the publisher's work item.</summary>
	public enum PublicationScope
	{
		Global,
		WorkItem,
		Descendants
	}

	/// <summary>The thread a subscriber is called on.</summary>
	public enum ThreadOption
	{
		Publisher,
		Background,
		UserInterface,
		BackgroundThread = Background
	}

	[AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
	public sealed class EventPublicationAttribute : Attribute
	{
		private readonly string topic;
		private readonly PublicationScope scope;

		public EventPublicationAttribute(string topic) : this(topic, PublicationScope.Global)
		{
		}

		public EventPublicationAttribute(string topic, PublicationScope scope)
		{
			this.topic = topic;
			this.scope = scope;
		}

		public string Topic
		{
			get { return topic; }
		}

		public PublicationScope Scope
		{
			get { return scope; }
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class EventSubscriptionAttribute : Attribute
	{
		private readonly string topic;
		private ThreadOption thread;

		public EventSubscriptionAttribute(string topic) : this(topic, ThreadOption.Publisher)
		{
		}

		public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
		{
			this.topic = topic;
			this.thread = threadOption;
		}

		public string Topic
		{
			get { return topic; }
		}

		public ThreadOption Thread
		{
			get { return thread; }
			set { thread = value; }
		}

		public ThreadOption ThreadOption
		{
			get { return thread; }
			set { thread = value; }
		}
	}

	/// <summary>Thrown after all subscribers ran when some of them failed.</summary>
	public class EventTopicException : Exception
	{
		private readonly EventTopic topic;
		private readonly ReadOnlyCollection<Exception> exceptions;

		public EventTopicException(EventTopic topic, ReadOnlyCollection<Exception> exceptions)
			: base("One or more subscribers of the topic '" + topic.Name + "' failed: " + exceptions[0].Message, exceptions[0])
		{
			this.topic = topic;
			this.exceptions = exceptions;
		}

		public EventTopic Topic
		{
			get { return topic; }
		}

		public ReadOnlyCollection<Exception> Exceptions
		{
			get { return exceptions; }
		}
	}

	/// <summary>A subscriber's method and the thread it wants to be called on.</summary>
	internal sealed class Subscription
	{
		public readonly object Subscriber;
		public readonly MethodInfo Method;
		public readonly ThreadOption Thread;
		public readonly WorkItem WorkItem;
		private readonly WindowsFormsSynchronizationContext context;

		public Subscription(object subscriber, MethodInfo method, ThreadOption thread, WorkItem workItem)
		{
			Subscriber = subscriber;
			Method = method;
			Thread = thread;
			WorkItem = workItem;
			context = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
		}

		/// <summary>Calls the subscriber; returns the exception it threw, if any (background calls report none).</summary>
		public Exception Invoke(object sender, EventArgs e)
		{
			object[] args = Method.GetParameters().Length == 0 ? new object[0] : new object[] { sender, e };
			switch (Thread)
			{
				case ThreadOption.Background:
					ThreadPool.QueueUserWorkItem(delegate { Call(args); });
					return null;
				case ThreadOption.UserInterface:
					Control control = Subscriber as Control;
					if (control == null || !control.IsHandleCreated || control.IsDisposed)
						control = null;
					if (control == null && context == null && Application.OpenForms.Count > 0)
						control = Application.OpenForms[0];
					if (control != null && control.InvokeRequired)
					{
						Exception thrown = null;
						control.Invoke((MethodInvoker)delegate { thrown = Call(args); });
						return thrown;
					}
					if (control == null && context != null && !(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
					{
						Exception thrown = null;
						context.Send(delegate { thrown = Call(args); }, null);
						return thrown;
					}
					return Call(args);
				default:
					return Call(args);
			}
		}

		private Exception Call(object[] args)
		{
			try
			{
				Method.Invoke(Subscriber, args);
				return null;
			}
			catch (TargetInvocationException ex)
			{
				return ex.InnerException ?? ex;
			}
		}
	}

	/// <summary>A named topic: the events that publish it and the methods that subscribe to it.</summary>
	public class EventTopic
	{
		private sealed class Publication
		{
			public EventTopic Owner;
			public object Publisher;
			public EventInfo Event;
			public Delegate Handler;
			public WorkItem WorkItem;
			public PublicationScope Scope;

			/// <summary>Bound to the publisher's event: fires the topic.</summary>
			public void Fire(object sender, object e)
			{
				Owner.Fire(sender, e as EventArgs, WorkItem, Scope);
			}
		}

		private readonly string name;
		private readonly List<Publication> publications = new List<Publication>();
		private readonly List<Subscription> subscriptions = new List<Subscription>();
		private bool enabled = true;

		public EventTopic(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public int PublicationCount
		{
			get { return publications.Count; }
		}

		public int SubscriptionCount
		{
			get { return subscriptions.Count; }
		}

		/// <summary>Fires the topic as if one of its publications did, from the given work item and scope.</summary>
		public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
		{
			if (!enabled)
				return;
			List<Exception> errors = new List<Exception>();
			Subscription[] current;
			lock (subscriptions)
				current = subscriptions.ToArray();
			foreach (Subscription subscription in current)
			{
				if (!Reaches(workItem, scope, subscription.WorkItem))
					continue;
				Exception error = subscription.Invoke(sender, e);
				if (error != null)
					errors.Add(error);
			}
			if (errors.Count > 0)
				throw new EventTopicException(this, errors.AsReadOnly());
		}

		private static bool Reaches(WorkItem publisherWorkItem, PublicationScope scope, WorkItem subscriberWorkItem)
		{
			if (scope == PublicationScope.Global || publisherWorkItem == null)
				return true;
			if (scope == PublicationScope.WorkItem)
				return subscriberWorkItem == publisherWorkItem;
			for (WorkItem w = subscriberWorkItem; w != null; w = w.Parent)
			{
				if (w == publisherWorkItem)
					return true;
			}
			return false;
		}

		public void AddPublication(object publisher, string eventName, WorkItem workItem, PublicationScope scope)
		{
			EventInfo eventInfo = publisher.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (eventInfo == null)
				throw new ArgumentException("The publisher has no event " + eventName + ".");
			Publication publication = new Publication();
			publication.Publisher = publisher;
			publication.Event = eventInfo;
			publication.WorkItem = workItem;
			publication.Scope = scope;
			publication.Owner = this;
			MethodInfo fire = typeof(Publication).GetMethod("Fire");
			publication.Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, publication, fire);
			eventInfo.GetAddMethod(true).Invoke(publisher, new object[] { publication.Handler });
			lock (publications)
				publications.Add(publication);
		}

		public void RemovePublication(object publisher, string eventName)
		{
			lock (publications)
			{
				foreach (Publication publication in publications.ToArray())
				{
					if (ReferenceEquals(publication.Publisher, publisher) && (eventName == null || publication.Event.Name == eventName))
					{
						publication.Event.GetRemoveMethod(true).Invoke(publisher, new object[] { publication.Handler });
						publications.Remove(publication);
					}
				}
			}
		}

		public void AddSubscription(object subscriber, string handlerMethodName, WorkItem workItem, ThreadOption threadOption)
		{
			MethodInfo method = null;
			foreach (MethodInfo candidate in Builder.Methods(subscriber.GetType()))
			{
				if (candidate.Name == handlerMethodName)
				{
					method = candidate;
					break;
				}
			}
			if (method == null)
				throw new ArgumentException("The subscriber has no method " + handlerMethodName + ".");
			AddSubscription(new Subscription(subscriber, method, threadOption, workItem));
		}

		internal void AddSubscription(Subscription subscription)
		{
			lock (subscriptions)
				subscriptions.Add(subscription);
		}

		public void RemoveSubscription(object subscriber, string handlerMethodName)
		{
			lock (subscriptions)
				subscriptions.RemoveAll(delegate(Subscription s)
				{
					return ReferenceEquals(s.Subscriber, subscriber) && (handlerMethodName == null || s.Method.Name == handlerMethodName);
				});
		}

		public bool ContainsPublication(object publisher, string eventName)
		{
			lock (publications)
				return publications.Exists(delegate(Publication p) { return ReferenceEquals(p.Publisher, publisher) && p.Event.Name == eventName; });
		}

		public bool ContainsSubscription(object subscriber, string handlerMethodName)
		{
			lock (subscriptions)
				return subscriptions.Exists(delegate(Subscription s) { return ReferenceEquals(s.Subscriber, subscriber) && s.Method.Name == handlerMethodName; });
		}
	}

	/// <summary>Finds an object's publications and subscriptions and wires them to the topics of the root work item.</summary>
	internal static class EventInspector
	{
		public static void Register(WorkItem workItem, object item)
		{
			Type type = item.GetType();
			foreach (EventInfo eventInfo in type.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				foreach (EventPublicationAttribute attribute in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), true))
				{
					EventTopic topic = workItem.EventTopics[attribute.Topic];
					if (!topic.ContainsPublication(item, eventInfo.Name))
						topic.AddPublication(item, eventInfo.Name, workItem, attribute.Scope);
				}
			}
			foreach (MethodInfo method in Builder.Methods(type))
			{
				foreach (EventSubscriptionAttribute attribute in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
				{
					EventTopic topic = workItem.EventTopics[attribute.Topic];
					if (!topic.ContainsSubscription(item, method.Name))
						topic.AddSubscription(new Subscription(item, method, attribute.Thread, workItem));
				}
			}
		}

		public static void Unregister(WorkItem workItem, object item)
		{
			foreach (KeyValuePair<string, EventTopic> pair in workItem.EventTopics)
			{
				pair.Value.RemovePublication(item, null);
				pair.Value.RemoveSubscription(item, null);
			}
		}
	}
}
