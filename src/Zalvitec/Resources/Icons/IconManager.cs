using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Zalvitec.Resources.Icons {
	/// <summary>
	/// Manages the loading, creation, caching and disposition of an application or library's ico, bmp, and png files.
	/// </summary>
	public class IconManager : IDisposable {
		#region -- Member Variables / Properties ---
		/// <summary>
		/// Both arrays are indexed by (int)IconName, so enum values must run from 0 without gaps,
		/// since IconCount counts names. Cached instances stay owned here and are disposed in
		/// Dispose, so callers must not dispose what the Get methods return.
		/// </summary>
		private readonly Bitmap[] bitmaps;
		private readonly Icon[] icons;

		#endregion

		#region -- Constructors / Destructors ---

		public IconManager() {
			bitmaps = new Bitmap[IconCount];
			icons = new Icon[IconCount];
		}

		/// <summary>Disposes/Cleans up resources for bitmaps and icons.</summary>
		public void Dispose() {
			// Dispose and clean up all bitmaps and icons.
			for (int i = 0; i < IconCount; i++) {
				if (bitmaps[i] != null) {
					bitmaps[i].Dispose();
					// Nulling lets a later Get reload instead of returning a disposed object, and
					// makes a second Dispose do nothing further.
					bitmaps[i] = null;
				}
				if (icons[i] != null) {
					icons[i].Dispose();
					icons[i] = null;
				}
			}
		}

		private int IconCount {
			get {
				string[] names = Enum.GetNames(typeof(IconName));
				return names.Length;
			}
		}

		#endregion

		#region -- Methods ---

		/// <summary>Returns an Icon instance from the specified IconName using the file name [IconName].ICO. </summary>
		/// <param name="iconName">The icon name/file name to retrieve.</param>
		/// <returns>An icon retrieved from the embedded resource's manafest</returns>
		public Icon GetIcon(IconName iconName) {
			Icon icon = null;
			Stream stream = null;
			string resourceName = iconName.ToString() + ".ICO";
			var type = GetType();
			var index = (int)iconName;

			// Have we loaded/created this icon yet?
			if (icons[index] == null) {
				try {
					// The name is scoped by the runtime type's namespace, e.g.
					// Zalvitec.Resources.Icons.Zalvitec.ICO.
					stream = type.Module.Assembly.GetManifestResourceStream(type, resourceName);
					// A missing resource caches null, so the lookup is retried on every call.
					if (stream != null) {
						icon = new Icon(stream);
					}

					// Cache the icon
					icons[index] = icon;
				} finally {
					if (stream != null) {
						stream.Close();
						stream.Dispose();
					}
				}
			} else {
				// Return the instance we have already created.
				icon = icons[index];
			}

			return icon;
		}

		/// <summary>Returns a Bitmap instance from the specified IconName using the file name [IconName].ICO. </summary>
		/// <param name="iconName">The icon name/file name to retrieve.</param>
		/// <returns>A bitmap instance generated from the 'ToBitmap' method.</returns>
		public Bitmap GetBitmap(IconName iconName) {
			// Calculate the index
			var index = (int)iconName;

			// Have we created the icon already?
			if (bitmaps[index] == null) {
				Icon icon = GetIcon(iconName);
				if (icon != null) {
					// Convert the icon to a bitmap
					bitmaps[index] = icon.ToBitmap();
				}
			}

			return bitmaps[index];
		}

		#endregion
	}

	/// <summary>Enumeration holding the 'name' of the icon.</summary>
	public enum IconName {
		/// <summary>Zalvitec library's bitmap</summary>
		Zalvitec = 0
	}
}
