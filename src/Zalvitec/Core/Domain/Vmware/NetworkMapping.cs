/*
 * Pairs an integer key with the name of a target network and gives the pair value equality over
 * both fields. Equal mappings therefore match in dictionaries, in sets and with the operators.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public class NetworkMapping
    {
        #region Public Properties

        public int Key { get; set; }

        public string TargetNetworkName { get; set; }

        #endregion Public Properties

        #region Construction

        public NetworkMapping() { }

        public NetworkMapping(int key, string targetNetworkName)
        {
            this.Key = key;
            this.TargetNetworkName = targetNetworkName;
        }

        #endregion Construction

        #region Equality

        // Method to be overridden for the purposes of having
        // this object be stored with generic collections by
        // the contained types.
        public override int GetHashCode()
        {
            // Combines both fields with XOR and uses 0 for a null name, so Key 5 with a null name
            // hashes to 5. Mappings that Equals treats as equal always hash alike, because both
            // methods use the same two fields.
            return Key.GetHashCode() ^ (TargetNetworkName == null ? 0 : TargetNetworkName.GetHashCode());
        }

        /// <summary>
        /// Requires exactly the same runtime type, so an instance of a derived type never equals a
        /// NetworkMapping. Names compare as ordinal, case-sensitive strings, and two null names
        /// count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            NetworkMapping otherMap = (NetworkMapping)obj;

            if (this.Key != otherMap.Key)
            {
                return false;
            }

            if (this.TargetNetworkName != otherMap.TargetNetworkName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false when only one side is null, and only
        /// then calls the override, so these operators never dereference null.
        /// </summary>
        public static bool operator ==(NetworkMapping map1, NetworkMapping map2)
        {
            return object.Equals(map1, map2);
        }

        public static bool operator !=(NetworkMapping map1, NetworkMapping map2)
        {
            return (object.Equals(map1, map2) == false);
        }

        #endregion Equality
    }
}
