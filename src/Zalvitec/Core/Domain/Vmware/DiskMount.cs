using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zalvitec.Core.Domain.Vmware
{
    /// <summary>
    /// Domain model representing a VirtualDisk that is attached to a Virtual Machine.
    /// </summary>
    [Serializable]
    public class DiskMount : IDiskMount
    {
        #region Properties
        /// <summary>
        /// Gets or sets the bus number.
        /// </summary>
        /// <value>The bus number.</value>
        public int BusNumber { get; set; }

        /// <summary>
        /// Gets or sets the unit number.
        /// </summary>
        /// <value>The unit number.</value>
        public int UnitNumber { get; set; }

        /// <summary>
        /// Gets or sets the device key.
        /// </summary>
        /// <value>The device key.</value>
        public int DeviceKey { get; set; }

        /// <summary>
        /// Gets or sets the mounted path.
        /// </summary>
        /// <value>The mounted path.</value>
        public string MountedPath { get; set; }

        /// <summary>
        /// Gets or sets the controller key.
        /// </summary>
        /// <value>The controller key.</value>
        public int ControllerKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is mounted to a datastore.
        /// </summary>
        /// <value><c>true</c> if this instance is mounted; otherwise, <c>false</c>.</value>
        public bool IsMounted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is attached to a virtual machine.
        /// </summary>
        /// <value><c>true</c> if this instance is attached; otherwise, <c>false</c>.</value>
        public bool IsAttached { get; set; }

        /// <summary>
        /// Device key that the disk has on the original VM
        /// </summary>
        public int OriginalDeviceKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is acting as a target
        /// for a restore operation.
        /// </summary>
        /// <value><c>true</c> if this instance is target; otherwise, <c>false</c>.</value>
        public bool IsTarget { get; set; }
        #endregion Properties

        #region Utility Members

        /// <summary>
        /// Returns an Identifier in form of BusNumber:UnitNumber
        /// </summary>
        /// <returns></returns>
        public string IdentifierString()
        {
            // Bus 0, unit 1 gives "0:1".
            return string.Format("{0}:{1}", BusNumber, UnitNumber);
        }

        public string ToJson()
        {
            // Writes the public properties under their own names. Create reads those same names
            // back, so renaming a property breaks the round trip.
            return JsonConvert.SerializeObject(this);
        }

        public static DiskMount Create(string json)
        {
            // Every key below must be present and is matched case-sensitively. A missing key makes
            // its cast or ToString throw rather than fall back to a default.
            JObject jsonObject = JObject.Parse(json);

            return new DiskMount()
                                  {
                                      BusNumber = (int) jsonObject["BusNumber"],
                                      UnitNumber = (int) jsonObject["UnitNumber"],
                                      DeviceKey = (int) jsonObject["DeviceKey"],
                                      MountedPath = jsonObject["MountedPath"].ToString(),
                                      ControllerKey = (int) jsonObject["ControllerKey"],
                                      IsAttached = (bool) jsonObject["IsAttached"],
                                      IsMounted = (bool) jsonObject["IsMounted"],
                                      OriginalDeviceKey = (int) jsonObject["OriginalDeviceKey"],
                                      IsTarget = (bool) jsonObject["IsTarget"]
                                  };
        }

        #endregion
    }
}
