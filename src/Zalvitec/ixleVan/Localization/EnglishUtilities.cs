/*
 * Joins list items into an English phrase, rendering each through a caller's delegate or through
 * ToString, with rendering failures falling back instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Zalvitec.ixleVan.Localization {
	public class EnglishUtilities {
		public delegate string ListItemToString<ListType>(ListType listItem);

		public static string ConcatonateListToString<ListType>(IList<ListType> list, ListItemToString<ListType> toString) {
			if (list == null) {
				throw new ArgumentNullException("list");
			}
			StringBuilder builder = new StringBuilder();
			switch (list.Count) {
				case 1:
					builder.Append(ExecuteToString(toString, list[0]));
					break;
				case 2:
					builder.AppendFormat("{0} and {1}", ExecuteToString(toString, list[0]), ExecuteToString(toString, list[1]));
					break;
				// Zero items also land here and give an empty string; three items a, b, c give "a,
				// b, and c".
				default:
					for (int i = 0; i < list.Count; i++) {
						builder.AppendFormat("{0}{1}", i == 0 ? String.Empty : (i == list.Count - 1 ? ", and " : ", "), ExecuteToString(toString, list[i]));
					}
					break;
			}

			return builder.ToString();
		}

		public static string ConcatonateListToString<ListType>(IList<ListType> list) {
			return ConcatonateListToString(
				list,
				delegate(ListType listItem) {
					return listItem.ToString();
				});
		}

		#region bug #256129
		/// <summary>
		/// If the delegate throws, this falls back to the item's own ToString, and if that throws
		/// too, as for a null item, it returns an empty string.
		/// </summary>
		static string ExecuteToString<ListType>(ListItemToString<ListType> toString, ListType listItem) {
			try {
				return toString.Invoke(listItem);
			}
			catch {
				try {
					return listItem.ToString();
				}
				catch {
					return String.Empty;
				}
			}
		}
		#endregion
	}
}
