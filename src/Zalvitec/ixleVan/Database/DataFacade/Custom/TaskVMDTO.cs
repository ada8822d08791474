/*
 * Carries one virtual machine row for a task list: a text id, a name, source and target addresses
 * and two integers. Each setter stores its value and calls the inherited PropertyHasChanged only
 * when it differs from the stored one. The constructor writes the fields directly, with no change
 * call, and the empty constructor leaves the strings empty and both integers zero.
 */
using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade.Custom
{
    [Serializable()]
    public class TaskVMDTO : DTOBase
    {
        private int _total = 0;
        private int _invType = 0;

        private string _vmUuid = string.Empty;
        private string _vmName = string.Empty;
        private string _vmSourceAddress = string.Empty;
        private string _vmTargetAddress = string.Empty;

        public TaskVMDTO() { }

        /// <summary>
        /// Four strings come first and then two ints; swapping the two address arguments compiles
        /// and stores each address in the other's field.
        /// </summary>
        public TaskVMDTO(string vmUuid,
                         string vmName,
                         string vmSourceAddress,
                         string vmTargetAddress,
                         int total,
                         int invType)
        {
            _vmUuid = vmUuid;
            _vmName = vmName;
            _vmSourceAddress = vmSourceAddress;
            _vmTargetAddress = vmTargetAddress;
            _total = total;
            _invType = invType;
        }

        public string VmUuid
        {
            get
            {
                return _vmUuid;
            }
            set
            {
                if (_vmUuid != value)
                {
                    _vmUuid = value;
                    this.PropertyHasChanged();
                }
            }
        }


        public string VmName
        {
            get
            {
                return _vmName;
            }
            set
            {
                if (_vmName != value)
                {
                    _vmName = value;
                    this.PropertyHasChanged();
                }
            }
        }


        /// <summary>
        /// The property is named SourceAddress while its field is _vmSourceAddress, so code that
        /// binds by property name must use SourceAddress.
        /// </summary>
        public string SourceAddress
        {
            get
            {
                return _vmSourceAddress;
            }
            set
            {
                if (_vmSourceAddress != value)
                {
                    _vmSourceAddress = value;
                    this.PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Same naming split as SourceAddress: TargetAddress is backed by _vmTargetAddress.
        /// </summary>
        public string TargetAddress
        {
            get
            {
                return _vmTargetAddress;
            }
            set
            {
                if (_vmTargetAddress != value)
                {
                    _vmTargetAddress = value;
                    this.PropertyHasChanged();
                }
            }
        }


        public int Total
        {
            get
            {
                return _total;
            }
            set
            {
                // Any integer is accepted, including zero and negatives; only a different value
                // makes the change call.
                if (_total != value)
                {
                    _total = value;
                    this.PropertyHasChanged();
                }
            }
        }

        public int InvType
        {
            get
            {
                return _invType;
            }
            set
            {
                // Stored as a plain int, with no check against a list of known types.
                if (_invType != value)
                {
                    _invType = value;
                    this.PropertyHasChanged();
                }
            }
        }
    }
}
