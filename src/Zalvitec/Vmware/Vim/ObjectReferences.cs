/*
 * Extends the generated managed object reference with value equality on type and Value, plus
 * shortcuts for three fixed references. Equals(object) and both pairs of operators route through
 * Equals(ManagedObjectReference). Two references with the same type and Value therefore compare
 * equal, whether they are plain or extended.
 */
using System;

using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class ExtendedManagedObjectReference : ManagedObjectReference, IEquatable<ManagedObjectReference>
	{
		#region Static constructor members
		public static ManagedObjectReference DefaultHost
		{
			// Each access builds a new plain ManagedObjectReference, so a caller can change one
			// without affecting others.
			get { return __CreateManagedObjectReference("HostSystem", "ha-host"); }
		}

		public static ManagedObjectReference RootVCFolder
		{
			get { return __CreateManagedObjectReference("Folder", "group-d1"); }
		}

		public static ManagedObjectReference RootHostFolder
		{
			get { return __CreateManagedObjectReference("Folder", "ha-folder-root"); }
		}

		private static ManagedObjectReference __CreateManagedObjectReference(string type, string value)
		{
			return new ManagedObjectReference { type = type, Value = value };
		}
		#endregion

		#region Constructors
		public ExtendedManagedObjectReference()
		{
			// Empty strings rather than null keep GetHashCode from failing on Value.
			Value = String.Empty;
			type = String.Empty;
		}

		public ExtendedManagedObjectReference(String type, String value)
		{
			this.type = type;
			this.Value = value;
		}

		public ExtendedManagedObjectReference(ManagedObjectReference other)
		{
			Value = other.Value;
			type = other.type;
		}
		#endregion

		#region IEquatable<ManagedObjectReference> members
		public override int GetHashCode()
		{
			// Hashes Value only; equal references share Value, so this agrees with Equals.
			return Value.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Anything that is not a ManagedObjectReference becomes null and compares unequal.
			return Equals(obj as ManagedObjectReference);
		}

		public bool Equals(ManagedObjectReference other)
		{
			return ReferenceEquals(other, this) || 
				(!ReferenceEquals(other, null) && other.Value == Value && other.type == type);
		}

		public static bool operator ==(ExtendedManagedObjectReference r1, ExtendedManagedObjectReference r2)
		{
			// Two nulls are equal through ReferenceEquals. Otherwise whichever side is non-null
			// runs Equals, so null against a reference gives false.
			return ReferenceEquals(r1, r2) ||
				(!ReferenceEquals(r1, null) && r1.Equals(r2)) ||
				(!ReferenceEquals(r2, null) && r2.Equals(r1));
		}

		public static bool operator ==(ExtendedManagedObjectReference r1, ManagedObjectReference r2)
		{
			return ReferenceEquals(r1, r2) ||
				(!ReferenceEquals(r1, null) && r1.Equals(r2)) ||
				(!ReferenceEquals(r2, null) && new ExtendedManagedObjectReference(r2).Equals(r1));
		}

		public static bool operator !=(ExtendedManagedObjectReference r1, ExtendedManagedObjectReference r2)
		{
			return !(r1 == r2);
		}

		public static bool operator !=(ExtendedManagedObjectReference r1, ManagedObjectReference r2)
		{
			return !(r1 == r2);
		}

		#endregion
	}
}
