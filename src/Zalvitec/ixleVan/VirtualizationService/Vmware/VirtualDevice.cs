/*
 * Converts VMware vSphere API data objects between the Vim20, Vim40 and Vim50 binding namespaces,
 * and defines a plain settable holder for virtual disk settings. Each ConvertTo20, ConvertTo40 or
 * ConvertTo50 extension builds a fresh target object and copies the scalar fields one by one. It
 * hands the dynamicProperty member to the ConvertTo overload for that member's own type, so every
 * outer conversion relies on a nested overload existing for the same version pair. No converter
 * keeps state: each one reads its source and writes only the object it returns.
 * VirtualMachineDiskConfig stores values with defaults and does no validation.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using Inner=Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;

    public static partial class VirtualDeviceExtensions
    {
        #region Converion Methods

        #region Description

        /// <summary>
        /// Builds a new Vim40 Description from a Vim20 one. label, summary and dynamicType are
        /// assigned directly, so reference-typed values end up shared by the source and the result.
        /// Calling this on a null description throws NullReferenceException at the first field
        /// read, because an extension method does not guard its receiver.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.Description ConvertTo40(this Zalvitec.Vmware.Vim20.Description description)
        {
            Zalvitec.Vmware.Vim40.Description description40 = new Zalvitec.Vmware.Vim40.Description();
            // A null dynamicProperty stays null instead of being passed on. Every converter in
            // this class repeats this check before making its nested ConvertTo call.
            description40.dynamicProperty = 
                description.dynamicProperty == null ? null : 
                description.dynamicProperty.ConvertTo40();
            description40.dynamicType = description.dynamicType;
            description40.label = description.label;
            description40.summary = description.summary;
            return description40;
        }

        /// <summary>
        /// Same field copy as the Vim20 overload, but from the Vim50 shape. C# chooses between the
        /// overloads by the static type of the receiver, so a caller holding a Vim50.Description
        /// reaches this one.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.Description ConvertTo40(this Zalvitec.Vmware.Vim50.Description description)
        {
            Zalvitec.Vmware.Vim40.Description description40 = new Zalvitec.Vmware.Vim40.Description();
            description40.dynamicProperty =
                description.dynamicProperty == null ? null :
                description.dynamicProperty.ConvertTo40();
            description40.dynamicType = description.dynamicType;
            description40.label = description.label;
            description40.summary = description.summary;
            return description40;
        }

        /// <summary>
        /// Converts a Vim20 Description up to Vim50. Together with the other three Description
        /// overloads it covers Vim20 to Vim40, Vim50 to Vim40, Vim20 to Vim50 and Vim40 to Vim50.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.Description ConvertTo50(this Zalvitec.Vmware.Vim20.Description description)
        {
            Zalvitec.Vmware.Vim50.Description description50 = new Zalvitec.Vmware.Vim50.Description();
            description50.dynamicProperty =
                description.dynamicProperty == null ? null :
                description.dynamicProperty.ConvertTo50();
            description50.dynamicType = description.dynamicType;
            description50.label = description.label;
            description50.summary = description.summary;
            return description50;
        }

        /// <summary>
        /// Vim40 to Vim50 counterpart of the overload above. The dynamicProperty member is
        /// converted to Vim50 too, so the result holds only Vim50 types.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.Description ConvertTo50(this Zalvitec.Vmware.Vim40.Description description)
        {
            Zalvitec.Vmware.Vim50.Description description50 = new Zalvitec.Vmware.Vim50.Description();
            description50.dynamicProperty =
                description.dynamicProperty == null ? null :
                description.dynamicProperty.ConvertTo50();
            description50.dynamicType = description.dynamicType;
            description50.label = description.label;
            description50.summary = description.summary;
            return description50;
        }
        #endregion Description

        #region VirtualDeviceConnectInfo

        /// <summary>
        /// Converts a Vim40 connect info down to Vim20 by copying allowGuestControl, connected,
        /// startConnected and dynamicType. The six VirtualDeviceConnectInfo overloads that follow
        /// cover every ordered pair of the three versions, all with this same field list.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo virtualDeviceConnectInfo20 = new Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo20.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo20.connected = virtualDeviceConnectInfo.connected;
            // Converted to the same target version as the outer object, so the Vim20 result never
            // holds a Vim40 dynamic property.
            virtualDeviceConnectInfo20.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo20();
            virtualDeviceConnectInfo20.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo20.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo20;
        }

        /// <summary>
        /// Same copy from a Vim50 source. Because the field list is identical across versions, no
        /// value is dropped or defaulted going down to Vim20.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo virtualDeviceConnectInfo20 = new Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo20.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo20.connected = virtualDeviceConnectInfo.connected;
            virtualDeviceConnectInfo20.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo20();
            virtualDeviceConnectInfo20.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo20.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo20;
        }

        /// <summary>
        /// Vim20 to Vim40. A caller that needs Vim50 from Vim20 uses the ConvertTo50 overload
        /// directly rather than chaining through this one.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo virtualDeviceConnectInfo40 = new Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo40.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo40.connected = virtualDeviceConnectInfo.connected;
            virtualDeviceConnectInfo40.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo40();
            virtualDeviceConnectInfo40.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo40.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo40;
        }

        /// <summary>
        /// Vim50 to Vim40, field for field, with the nested dynamicProperty also converted to
        /// Vim40.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo virtualDeviceConnectInfo40 = new Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo40.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo40.connected = virtualDeviceConnectInfo.connected;
            virtualDeviceConnectInfo40.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo40();
            virtualDeviceConnectInfo40.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo40.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo40;
        }

        /// <summary>
        /// Vim20 to Vim50. Every value is a straight assignment apart from dynamicProperty, which
        /// goes through its own conversion.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo virtualDeviceConnectInfo50 = new Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo50.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo50.connected = virtualDeviceConnectInfo.connected;
            virtualDeviceConnectInfo50.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo50();
            virtualDeviceConnectInfo50.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo50.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo50;
        }

        /// <summary>
        /// Vim40 to Vim50, completing the six directions for connect info.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo virtualDeviceConnectInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo virtualDeviceConnectInfo50 = new Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo();
            virtualDeviceConnectInfo50.allowGuestControl = virtualDeviceConnectInfo.allowGuestControl;
            virtualDeviceConnectInfo50.connected = virtualDeviceConnectInfo.connected;
            virtualDeviceConnectInfo50.dynamicProperty =
                virtualDeviceConnectInfo.dynamicProperty == null ? null :
                virtualDeviceConnectInfo.dynamicProperty.ConvertTo50();
            virtualDeviceConnectInfo50.dynamicType = virtualDeviceConnectInfo.dynamicType;
            virtualDeviceConnectInfo50.startConnected = virtualDeviceConnectInfo.startConnected;
            return virtualDeviceConnectInfo50;
        }
        #endregion VirtualDeviceConnectInfo

        #region DistributedVirtualSwitchPortConnection

        /// <summary>
        /// Converts a Vim50 port connection to Vim40 by copying switchUuid, portgroupKey, portKey,
        /// connectionCookie and connectionCookieSpecified. For this type only the 50-to-40 and
        /// 40-to-50 directions are defined in this file.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.DistributedVirtualSwitchPortConnection ConvertTo40(this Zalvitec.Vmware.Vim50.DistributedVirtualSwitchPortConnection distributedVirtualSwitchPortConnection)
        {
            Zalvitec.Vmware.Vim40.DistributedVirtualSwitchPortConnection obj = new Zalvitec.Vmware.Vim40.DistributedVirtualSwitchPortConnection();
            obj.dynamicProperty =
                distributedVirtualSwitchPortConnection.dynamicProperty == null ? null :
                distributedVirtualSwitchPortConnection.dynamicProperty.ConvertTo40();
            obj.dynamicType = distributedVirtualSwitchPortConnection.dynamicType;
            obj.connectionCookie = distributedVirtualSwitchPortConnection.connectionCookie;
            // Copied together with connectionCookie so the target keeps the same specified or
            // unspecified pairing as the source. Copying the cookie alone would leave this flag at
            // whatever value the new object starts with.
            obj.connectionCookieSpecified = distributedVirtualSwitchPortConnection.connectionCookieSpecified;
            obj.portgroupKey = distributedVirtualSwitchPortConnection.portgroupKey;
            obj.portKey = distributedVirtualSwitchPortConnection.portKey;
            obj.switchUuid = distributedVirtualSwitchPortConnection.switchUuid;
            return obj;
        }

        /// <summary>
        /// Reverse of the Vim50-to-Vim40 converter, with the same fields. The parameter is named
        /// like its type, so inside the body DistributedVirtualSwitchPortConnection refers to the
        /// parameter and not to the class.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.DistributedVirtualSwitchPortConnection ConvertTo50(this Zalvitec.Vmware.Vim40.DistributedVirtualSwitchPortConnection DistributedVirtualSwitchPortConnection)
        {
            Zalvitec.Vmware.Vim50.DistributedVirtualSwitchPortConnection obj = new Zalvitec.Vmware.Vim50.DistributedVirtualSwitchPortConnection();
            obj.dynamicProperty =
                DistributedVirtualSwitchPortConnection.dynamicProperty == null ? null :
                DistributedVirtualSwitchPortConnection.dynamicProperty.ConvertTo50();
            obj.dynamicType = DistributedVirtualSwitchPortConnection.dynamicType;
            obj.connectionCookie = DistributedVirtualSwitchPortConnection.connectionCookie;
            obj.connectionCookieSpecified = DistributedVirtualSwitchPortConnection.connectionCookieSpecified;
            obj.portgroupKey = DistributedVirtualSwitchPortConnection.portgroupKey;
            obj.portKey = DistributedVirtualSwitchPortConnection.portKey;
            obj.switchUuid = DistributedVirtualSwitchPortConnection.switchUuid;
            return obj;
        }
        #endregion DistributedVirtualSwitchPortConnection

        #endregion
    }

    /// <summary>
    /// Mutable holder for one virtual disk's settings, exposed through IVirtualMachineDiskConfig.
    /// The fields are protected, so subclasses can read and write them directly and bypass the
    /// properties; no property checks or transforms its value.
    /// </summary>
    public class VirtualMachineDiskConfig : IVirtualMachineDiskConfig
    {
        /// <summary>
        /// Both keys and the unit number start at -1, so a freshly built config returns -1 from
        /// DeviceKey, ControllerKey and ControllerUnitNumber until a caller assigns them.
        /// </summary>
        protected int _key = -1;
        protected int _controllerKey = -1;
        protected int _controllerUnitNumber = -1;
        /// <summary>
        /// Label, Summary and FileName start as null and stay null unless set.
        /// </summary>
        protected string _label;
        protected string _summary;
        /// <summary>
        /// Starts as false, so ThinProvisioned reads false on a new instance.
        /// </summary>
        protected bool _thinProvisioned = false;
        protected string _fileName;
        /// <summary>
        /// Starts as "*" rather than null, so ChangeID returns "*" on a new instance until
        /// something assigns it.
        /// </summary>
        protected string _changeID = "*";
        /// <summary>
        /// Starts as null, so Mode returns null until set. No check limits it to particular
        /// strings.
        /// </summary>
        protected string _diskMode = null;

        #region Properties

        /// <summary>
        /// Backed by _key. Any int is accepted, including negative values other than the -1
        /// default.
        /// </summary>
        public int DeviceKey
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        /// <summary>
        /// Backed by _controllerKey and, like DeviceKey, accepts any int without checking it
        /// against a real controller.
        /// </summary>
        public int ControllerKey
        {
            get
            {
                return _controllerKey;
            }
            set
            {
                _controllerKey = value;
            }
        }

        /// <summary>
        /// Backed by _controllerUnitNumber. No range check is applied, so an out-of-range unit
        /// number is stored as given.
        /// </summary>
        public int ControllerUnitNumber
        {
            get
            {
                return _controllerUnitNumber;
            }
            set
            {
                _controllerUnitNumber = value;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public string Summary
        {
            get
            {
                return _summary;
            }
            set
            {
                _summary = value;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        /// <summary>
        /// Returns whatever string was last stored. Assigning null replaces the "*" default, and
        /// later reads return null.
        /// </summary>
        public string ChangeID
        {
            get
            {
                return _changeID;
            }
            set
            {
                _changeID = value;
            }
        }

        /// <summary>
        /// Plain read and write of _thinProvisioned. Setting it has no effect on FileName or Mode.
        /// </summary>
        public bool ThinProvisioned
        {
            get
            {
                return _thinProvisioned;
            }
            set
            {
                _thinProvisioned = value;
            }
        }

        /// <summary>
        /// Reads and writes _diskMode. The property name differs from the field name, so subclasses
        /// that touch the field directly must use _diskMode.
        /// </summary>
        public string Mode
        {
            get
            {
                return _diskMode;
            }
            set
            {
                _diskMode = value;
            }
        }

        #endregion
    }
}
