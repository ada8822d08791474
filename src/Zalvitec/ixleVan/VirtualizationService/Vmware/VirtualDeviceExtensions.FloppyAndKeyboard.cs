using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using VirtualDevice=Zalvitec.Vmware.Vim50.VirtualDevice;
using VirtualFloppy=Zalvitec.Vmware.Vim50.VirtualFloppy;
using VirtualKeyboard=Zalvitec.Vmware.Vim50.VirtualKeyboard;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
#if false // ConvertTo50(Vim40.VirtualDisk) stands in VirtualDeviceExtensions.CdromAndDisk.cs
        public static Zalvitec.Vmware.Vim50.VirtualDisk ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualDisk virtualDisk)
        {
            Zalvitec.Vmware.Vim50.VirtualDisk convertedSpec = new Zalvitec.Vmware.Vim50.VirtualDisk();

            convertedSpec.backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo50();
            convertedSpec.deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo50();
            convertedSpec.connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo50();
            convertedSpec.controllerKey = virtualDisk.controllerKey;
            convertedSpec.controllerKeySpecified = virtualDisk.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualDisk.dynamicProperty == null ? null : virtualDisk.dynamicProperty.ConvertTo50();
            convertedSpec.dynamicType = virtualDisk.dynamicType;
            convertedSpec.key = virtualDisk.key;
            convertedSpec.unitNumber = virtualDisk.unitNumber;
            convertedSpec.unitNumberSpecified = virtualDisk.unitNumberSpecified;

            convertedSpec.capacityInKB = virtualDisk.capacityInKB;
            convertedSpec.shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo50();

            return convertedSpec;
        }
#endif


        public static Zalvitec.Vmware.Vim20.VirtualFloppy ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim20.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim20.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo20();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo20();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo20();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo20();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim20.VirtualFloppy ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim20.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim20.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo20();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo20();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo20();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo20();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim40.VirtualFloppy ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim40.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim40.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo40();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo40();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo40();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo40();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim40.VirtualFloppy ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim40.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim40.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo40();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo40();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo40();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo40();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim50.VirtualFloppy ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim50.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim50.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo50();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo50();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo50();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo50();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim50.VirtualFloppy ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualFloppy virtualFloppy)
        {
            Zalvitec.Vmware.Vim50.VirtualFloppy convertedSpec = new Zalvitec.Vmware.Vim50.VirtualFloppy();

            convertedSpec.backing = virtualFloppy.backing == null ? null : virtualFloppy.backing.ConvertTo50();
            convertedSpec.deviceInfo = virtualFloppy.deviceInfo == null ? null : virtualFloppy.deviceInfo.ConvertTo50();
            convertedSpec.connectable = virtualFloppy.connectable == null ? null : virtualFloppy.connectable.ConvertTo50();
            convertedSpec.controllerKey = virtualFloppy.controllerKey;
            convertedSpec.controllerKeySpecified = virtualFloppy.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualFloppy.dynamicProperty == null ? null : virtualFloppy.dynamicProperty.ConvertTo50();
            convertedSpec.dynamicType = virtualFloppy.dynamicType;
            convertedSpec.key = virtualFloppy.key;
            convertedSpec.unitNumber = virtualFloppy.unitNumber;
            convertedSpec.unitNumberSpecified = virtualFloppy.unitNumberSpecified;

            return convertedSpec;
        }


        public static Zalvitec.Vmware.Vim20.VirtualKeyboard ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualKeyboard virtualKeyboard)
        {
            Zalvitec.Vmware.Vim20.VirtualKeyboard convertedSpec = new Zalvitec.Vmware.Vim20.VirtualKeyboard();

            convertedSpec.backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo20();
            convertedSpec.deviceInfo = virtualKeyboard.deviceInfo == null ? null : virtualKeyboard.deviceInfo.ConvertTo20();
            convertedSpec.connectable = virtualKeyboard.connectable == null ? null : virtualKeyboard.connectable.ConvertTo20();
            convertedSpec.controllerKey = virtualKeyboard.controllerKey;
            convertedSpec.controllerKeySpecified = virtualKeyboard.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualKeyboard.dynamicProperty == null ? null : virtualKeyboard.dynamicProperty.ConvertTo20();
            convertedSpec.dynamicType = virtualKeyboard.dynamicType;
            convertedSpec.key = virtualKeyboard.key;
            convertedSpec.unitNumber = virtualKeyboard.unitNumber;
            convertedSpec.unitNumberSpecified = virtualKeyboard.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim20.VirtualKeyboard ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualKeyboard virtualKeyboard)
        {
            Zalvitec.Vmware.Vim20.VirtualKeyboard convertedSpec = new Zalvitec.Vmware.Vim20.VirtualKeyboard();

            convertedSpec.backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo20();
            convertedSpec.deviceInfo = virtualKeyboard.deviceInfo == null ? null : virtualKeyboard.deviceInfo.ConvertTo20();
            convertedSpec.connectable = virtualKeyboard.connectable == null ? null : virtualKeyboard.connectable.ConvertTo20();
            convertedSpec.controllerKey = virtualKeyboard.controllerKey;
            convertedSpec.controllerKeySpecified = virtualKeyboard.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualKeyboard.dynamicProperty == null ? null : virtualKeyboard.dynamicProperty.ConvertTo20();
            convertedSpec.dynamicType = virtualKeyboard.dynamicType;
            convertedSpec.key = virtualKeyboard.key;
            convertedSpec.unitNumber = virtualKeyboard.unitNumber;
            convertedSpec.unitNumberSpecified = virtualKeyboard.unitNumberSpecified;


            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim40.VirtualKeyboard ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualKeyboard virtualKeyboard)
        {
            Zalvitec.Vmware.Vim40.VirtualKeyboard convertedSpec = new Zalvitec.Vmware.Vim40.VirtualKeyboard();

            convertedSpec.backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo40();
            convertedSpec.deviceInfo = virtualKeyboard.deviceInfo == null ? null : virtualKeyboard.deviceInfo.ConvertTo40();
            convertedSpec.connectable = virtualKeyboard.connectable == null ? null : virtualKeyboard.connectable.ConvertTo40();
            convertedSpec.controllerKey = virtualKeyboard.controllerKey;
            convertedSpec.controllerKeySpecified = virtualKeyboard.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualKeyboard.dynamicProperty == null ? null : virtualKeyboard.dynamicProperty.ConvertTo40();
            convertedSpec.dynamicType = virtualKeyboard.dynamicType;
            convertedSpec.key = virtualKeyboard.key;
            convertedSpec.unitNumber = virtualKeyboard.unitNumber;
            convertedSpec.unitNumberSpecified = virtualKeyboard.unitNumberSpecified;

            return convertedSpec;
        }

        public static Zalvitec.Vmware.Vim40.VirtualKeyboard ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualKeyboard virtualKeyboard)
        {
            Zalvitec.Vmware.Vim40.VirtualKeyboard convertedSpec = new Zalvitec.Vmware.Vim40.VirtualKeyboard();

            convertedSpec.backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo40();
            convertedSpec.deviceInfo = virtualKeyboard.deviceInfo == null ? null : virtualKeyboard.deviceInfo.ConvertTo40();
            convertedSpec.connectable = virtualKeyboard.connectable == null ? null : virtualKeyboard.connectable.ConvertTo40();
            convertedSpec.controllerKey = virtualKeyboard.controllerKey;
            convertedSpec.controllerKeySpecified = virtualKeyboard.controllerKeySpecified;
            convertedSpec.dynamicProperty = virtualKeyboard.dynamicProperty == null ? null : virtualKeyboard.dynamicProperty.ConvertTo40();
            convertedSpec.dynamicType = virtualKeyboard.dynamicType;
            convertedSpec.key = virtualKeyboard.key;
            convertedSpec.unitNumber = virtualKeyboard.unitNumber;
            convertedSpec.unitNumberSpecified = virtualKeyboard.unitNumberSpecified;

            return convertedSpec;
        }
    }
}
