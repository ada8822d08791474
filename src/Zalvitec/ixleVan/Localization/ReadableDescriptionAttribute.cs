/*
 * Marks enum fields with two resource keys and turns enum values into localized text by reading
 * the attribute through reflection, looking the keys up in the shared string resources and
 * formatting each result with ixleVanLongName as {0}.
 */
using System;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using Zalvitec.ixleVan.Localization.Properties;
namespace Zalvitec.ixleVan.Localization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
	public class ReadableDescriptionAttribute : DescriptionAttribute {
		private readonly string _friendlyNameKey;
		private readonly string _descriptionNameKey;

		public ReadableDescriptionAttribute(string friendlyNameKey, string descriptionNameKey)
			: base(friendlyNameKey) {
			_friendlyNameKey = friendlyNameKey;
			_descriptionNameKey = descriptionNameKey;
		}

		public string FriendlyNameKey {
			get { return _friendlyNameKey; }
		}

		public string DescriptionNameKey {
			get { return _descriptionNameKey; }
		}

		public string FriendlyName {
			get { return ixleVanCommonStrings.ResourceManager.GetString(FriendlyNameKey); }
		}

		/// <summary>
		/// Replaces the base description, which holds the friendly-name key, with the text found
		/// under the description key.
		/// </summary>
		public override string Description {
			get { return ixleVanCommonStrings.ResourceManager.GetString(DescriptionNameKey); }
		}

		public static string GetFriendlyName(Enum value) {
			string result = string.Empty;
			Type enumType = value.GetType();
            // A flags value prints as "A, B"; each name is resolved separately, and the friendly
            // names are joined with " | ".
            string[] subValues = value.ToString().Split(',');
			for (int x = 0; x < subValues.Length; x++) {
                FieldInfo fi = enumType.GetField(subValues[x].Trim());
				// An unnamed numeric part returns the plain ToString text of the whole value.
				if (fi == null) {
					return value.ToString();
				}
				ReadableDescriptionAttribute[] attrs = (ReadableDescriptionAttribute[])fi.GetCustomAttributes(typeof(ReadableDescriptionAttribute), false);
				if (attrs != null && attrs.Length > 0) {
					result += attrs[0].FriendlyName;
					if (x < subValues.Length - 1) {
						result += " | ";
					}
				}
			}
			return String.Format(result, ixleVanCommonStrings.ixleVanLongName);
		}

		public static string GetDescription(Enum value) {
			// Combined flags are not split here, so their joined name finds no field and falls
			// back to ToString; a matched field must carry the attribute.
			FieldInfo fi = value.GetType().GetField(value.ToString());
			if (fi == null) {
				return value.ToString();
			}
			ReadableDescriptionAttribute[] attrs = (ReadableDescriptionAttribute[])fi.GetCustomAttributes(typeof(ReadableDescriptionAttribute), false);
			string result = ((ReadableDescriptionAttribute) attrs[0]).Description;
			return String.Format(result, ixleVanCommonStrings.ixleVanLongName);
		}
	}
}
