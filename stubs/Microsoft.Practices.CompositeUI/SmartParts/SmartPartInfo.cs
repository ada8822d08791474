// Stands in for the Composite UI Application Block (CAB): smart part information (title, description) for workspaces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	public interface ISmartPartInfo
	{
		string Title { get; set; }
		string Description { get; set; }
	}

	/// <summary>Gives the information to use when a smart part is shown without explicit information.</summary>
	public interface ISmartPartInfoProvider
	{
		ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
	}

	/// <summary>Basic information on how a smart part is shown.</summary>
	[ToolboxItem(false)]
	public class SmartPartInfo : Component, ISmartPartInfo
	{
		private string title = String.Empty;
		private string description = String.Empty;

		public SmartPartInfo()
		{
		}

		public SmartPartInfo(string title, string description)
		{
			this.title = title;
			this.description = description;
		}

		[DefaultValue("")]
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		[DefaultValue("")]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>Builds an info of type T from any info: the same object if it already is one, else a copy of title and description.</summary>
		public static T ConvertTo<T>(ISmartPartInfo source) where T : ISmartPartInfo, new()
		{
			if (source is T)
				return (T)source;
			T info = new T();
			if (source != null)
			{
				info.Title = source.Title;
				info.Description = source.Description;
			}
			return info;
		}

		/// <summary>The info a smart part carries: its own provider, or a provider / info component held in one of its fields
		/// (as the designer puts them). Null when it has none.</summary>
		internal static ISmartPartInfo Find(object smartPart, Type infoType)
		{
			if (smartPart == null)
				return null;
			ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
			if (provider != null)
				return provider.GetSmartPartInfo(infoType);
			ISmartPartInfo found = null;
			for (Type t = smartPart.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object value;
					if (typeof(ISmartPartInfoProvider).IsAssignableFrom(field.FieldType))
					{
						value = field.GetValue(smartPart);
						if (value != null)
						{
							ISmartPartInfo info = ((ISmartPartInfoProvider)value).GetSmartPartInfo(infoType);
							if (info != null)
								return info;
						}
					}
					else if (found == null && typeof(ISmartPartInfo).IsAssignableFrom(field.FieldType))
					{
						value = field.GetValue(smartPart);
						if (value != null && infoType.IsInstanceOfType(value))
							found = (ISmartPartInfo)value;
					}
				}
			}
			return found;
		}
	}

	/// <summary>Component put on a view to hold the smart part infos it is shown with, one per info type.</summary>
	[ToolboxItem(true)]
	public class SmartPartInfoProvider : Component, ISmartPartInfoProvider
	{
		private readonly List<ISmartPartInfo> items = new List<ISmartPartInfo>();

		public List<ISmartPartInfo> Items
		{
			get { return items; }
		}

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			foreach (ISmartPartInfo info in items)
			{
				if (smartPartInfoType.IsInstanceOfType(info))
					return info;
			}
			return null;
		}
	}
}
