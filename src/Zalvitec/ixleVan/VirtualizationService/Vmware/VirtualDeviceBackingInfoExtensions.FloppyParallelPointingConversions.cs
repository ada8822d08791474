/*
 * Converts VMware backing-info objects for floppy, parallel-port and pointing devices between the
 * Vim20, Vim40 and Vim50 type sets, as extension methods on the source object. Every method
 * follows one pattern: build a new target instance with an object initializer, copy the name or
 * file field and dynamicType by plain assignment, and pass dynamicProperty through the matching
 * ConvertTo20, ConvertTo40 or ConvertTo50 extension only when it is non-null. The methods hold no
 * state and can be called in any order, and they only read fields of the source. The compiler
 * picks an overload from the static type of the receiver, so a single method name covers several
 * source versions.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceBackingInfoExtensions
	{

		#region VirtualFloppyImageBackingInfo Extensions

		/// <summary>
		/// Builds a Vim50 floppy image backing from a Vim20 one. In this region only conversions
		/// into Vim50 are defined, so image backings can be moved up to Vim50 but not back down
		/// from here. Calling it on a null receiver throws NullReferenceException on the first
		/// field read, because an extension method does not guard its receiver.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
		{
			// The object initializer runs its assignments in written order on a newly constructed
			// object, so the result never shares identity with the source object itself.
			var s = new Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo
			{
				fileName = virtualFloppyImageBackingInfo.fileName,
				dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : virtualFloppyImageBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualFloppyImageBackingInfo.dynamicType		
			};
			// The returned instance is new on every call, so changing it does not write back to
			// the Vim20 source's own fields.
			return s;
		}

		/// <summary>
		/// Same mapping as the Vim20 overload above; only the receiver type differs. Example: a
		/// Vim40 image with fileName "a.flp" and dynamicProperty null yields a Vim50 image with
		/// fileName "a.flp", dynamicProperty null and the same dynamicType.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo) 
		{
			// The null check on dynamicProperty keeps the nested ConvertTo50 from being invoked on
			// a null value, so a source without dynamic properties converts to a target without
			// them.
			var s = new Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo
			{
				fileName = virtualFloppyImageBackingInfo.fileName,
				dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : virtualFloppyImageBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualFloppyImageBackingInfo.dynamicType		
			};
			// Nothing is cached between calls; converting the same source twice gives two distinct
			// but field-equal targets.
			return s;
		}

		#endregion

		#region VirtualFloppyRemoteDeviceBackingInfo Extensions

		/// <summary>
		/// Moves a remote floppy device backing down from Vim40 to Vim20. Only deviceName,
		/// dynamicProperty and dynamicType are carried over; any other members the Vim40 type may
		/// have are not copied and end up at the Vim20 type's defaults.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			// deviceName is assigned as is, with no trimming or validation, so an empty or null
			// name passes straight through.
			var s = new Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			// The caller owns the returned object; the source stays usable afterwards.
			return s;
		}

		/// <summary>
		/// Vim50-to-Vim20 counterpart of the method above, with identical field handling.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			// The nested dynamicProperty conversion targets Vim20 here as well, so every part of
			// the result matches the Vim20 type set.
			var s = new Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			return s;
		}

		/// <summary>
		/// Moves a Vim20 remote floppy backing up to Vim40. Together with the Vim40-to-Vim20
		/// overload this gives a round trip that keeps deviceName and dynamicType unchanged.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			// Any members that Vim40 has but Vim20 lacks stay at their defaults on the new object,
			// since the initializer sets only these three.
			var s = new Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			return s;
		}

		/// <summary>
		/// Vim50-to-Vim40 conversion; the version of the target is set by the method name, not by
		/// the source.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			return s;
		}

		/// <summary>
		/// Vim20-to-Vim50 remote floppy conversion. Changing the set of copied fields should be
		/// done in all six remote floppy overloads together so that the directions stay symmetric.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			return s;
		}

		/// <summary>
		/// Vim40-to-Vim50 remote floppy conversion, same three fields as the rest of this region.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo
			{
				deviceName = virtualFloppyDeviceBackingInfo.deviceName,
				dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : virtualFloppyDeviceBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualFloppyDeviceBackingInfo.dynamicType		
			};

			return s;
		}

		#endregion

		#region VirtualParallelPortDeviceBackingInfo Extensions

		/// <summary>
		/// Converts a parallel-port device backing from Vim40 to Vim20. The parallel-port device
		/// overloads copy the same three fields as the remote floppy ones: deviceName,
		/// dynamicProperty and dynamicType.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			// dynamicProperty is converted, not assigned, because the Vim20 and Vim40 versions
			// belong to different namespaces and their values cannot be assigned across without
			// conversion.
			var d = new Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		/// <summary>
		/// Vim50-to-Vim20 parallel-port device conversion; a null dynamicProperty gives null in the
		/// result.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			var d = new Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		/// <summary>
		/// Vim20-to-Vim40 parallel-port device conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			var d = new Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		/// <summary>
		/// Vim50-to-Vim40 parallel-port device conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			var d = new Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		/// <summary>
		/// Vim20-to-Vim50 parallel-port device conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			var d = new Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		/// <summary>
		/// Vim40-to-Vim50 parallel-port device conversion; it finishes the six directions among the
		/// three versions for this backing type.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
		{
			var d = new Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo
			{
				deviceName = virtualParallelPortDeviceBackingInfo.deviceName,
				dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty == null ? null : virtualParallelPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType
			};

			return d;
		}

		#endregion

		#region VirtualParallelPortFileBackingInfo Extensions

		/// <summary>
		/// Converts a parallel-port file backing from Vim40 to Vim20. File backings carry fileName
		/// in place of deviceName, but otherwise the mapping matches the device backings above.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			// fileName is copied as given; it is not resolved, checked for existence or rewritten
			// for the target version.
			var s = new Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		/// <summary>
		/// Vim50-to-Vim20 file backing conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		/// <summary>
		/// Vim20-to-Vim40 file backing conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		/// <summary>
		/// Vim50-to-Vim40 file backing conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		/// <summary>
		/// Vim20-to-Vim50 file backing conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		/// <summary>
		/// Vim40-to-Vim50 file backing conversion, the last direction for this backing type.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
		{
			var s = new Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo
			{
				fileName = virtualParallelPortFileBackingInfo.fileName,
				dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty == null ? null : virtualParallelPortFileBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualParallelPortFileBackingInfo.dynamicType
			};

			return s;
		}

		#endregion

		#region VirtualPointingDeviceDeviceBackingInfo Extensions

		/// <summary>
		/// Converts a pointing device backing from Vim40 to Vim20. It is the only backing in this
		/// file with a fourth field, hostPointingDevice, which the initializer also copies.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo) 
		{
			// hostPointingDevice is assigned directly and not converted, so its type has to be
			// assignable between the Vim40 and Vim20 classes for this to compile.
			var p = new Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo
			{
				deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
				dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
				hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
			};

			return p;
		}

		/// <summary>
		/// Vim50-to-Vim20 pointing device conversion with the same four fields.
		/// </summary>
		public static Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
		{
			var p = new Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo
			{
				deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
				dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo20(),
				dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
				hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
			};

			return p;
		}

		/// <summary>
		/// Vim20-to-Vim40 pointing device conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
		{
			var p = new Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo
			{
				deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
				dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
				hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
			};

			return p;
		}

		/// <summary>
		/// Vim50-to-Vim40 pointing device conversion.
		/// </summary>
		public static Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
		{
			var p = new Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo
			{
				deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
				dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo40(),
				dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
				hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
			};

			return p;
		}

		/// <summary>
		/// Vim20-to-Vim50 pointing device conversion. In this region it is the only overload that
		/// returns a Vim50 pointing backing, so a Vim40 source has no direct Vim50 conversion here.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
		{
			// As in the other overloads, dynamicType is copied unchanged while dynamicProperty is
			// converted to the Vim50 version only when it is present.
			var p = new Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo
			{
				deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
				dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo50(),
				dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
				hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
			};

			return p;
		}

		#endregion
	}
}
